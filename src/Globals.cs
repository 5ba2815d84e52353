/*
 * Keeps one persistent set of per-drone settings, read by drone name through static getters on the
 * current singleton. Each getter returns a fixed default when no instance exists, the entry
 * matching the name otherwise, and entry 0 when no name matches. Awake replaces any earlier
 * instance, records the platform, runs PlayerControlsCSharp.iPhoneSetup, and finds or creates the
 * preferences and music controllers, whose instances other scripts read from here.
 */
using UnityEngine;

[System.Serializable]
public class Globals : MonoBehaviour
{
	/// <summary>
	/// Parallel arrays: entry i of each per-drone array belongs to droneNames[i], so each must be
	/// at least as long as droneNames.
	/// </summary>
	public string[] droneNames;
	public int[] droneMissiles;
	public int[] droneMachineGunClips;
	public int[] droneMachineGunBulletsPerClip;
	public int[] droneForwardForce;
	public Texture[] droneCrosshair;

	public string currentPlatform;
	
	public PreferencesController preferencesControllerPrefab;
	public PreferencesController preferencesControllerInstance;
	public MusicController musicControllerPrefab;
	public MusicController musicControllerInstance;

	// Singleton instance
	public static Globals theControllerInstance = null;

	// Method to query values
	public static int getMissiles(string a_dronename)
	{
		// Without a live instance a fixed default is returned, so callers get a value before any
		// Globals exists.
		if(null==theControllerInstance)
			return 4;
		// Linear scan where the first match wins among duplicate names. An unknown name, such as
		// "C" with names {"A","B"}, falls through to entry 0, which throws if that array is empty.
		for(int i = 0; i < theControllerInstance.droneNames.Length; i++)
			if(a_dronename == theControllerInstance.droneNames[i])
				return theControllerInstance.droneMissiles[i];
		return theControllerInstance.droneMissiles[0];
	}

	public static int getClips(string a_dronename)
	{
		if(null==theControllerInstance)
			return 4;
		for(var i = 0; i < theControllerInstance.droneNames.Length; i++)
			if(a_dronename == theControllerInstance.droneNames[i])
				return theControllerInstance.droneMachineGunClips[i];
		return theControllerInstance.droneMachineGunClips[0];
	}

	public static int getBulletsPerClip(string a_dronename)
	{
		if(null==theControllerInstance)
			return 4;
		for(var i = 0; i < theControllerInstance.droneNames.Length; i++)
			if(a_dronename == theControllerInstance.droneNames[i])
				return theControllerInstance.droneMachineGunBulletsPerClip[i];
		return theControllerInstance.droneMachineGunBulletsPerClip[0];
	}

	public static int getForwardForce(string a_dronename)
	{
		if(null==theControllerInstance)
			return 50;
		for(var i = 0; i < theControllerInstance.droneNames.Length; i++)
			if(a_dronename == theControllerInstance.droneNames[i])
				return theControllerInstance.droneForwardForce[i];
		return theControllerInstance.droneForwardForce[0];
	}

	public static Texture getLaserTexture(string a_dronename)
	{
		if(null==theControllerInstance)
			return null;
		for(var i = 0; i < theControllerInstance.droneNames.Length; i++)
			if(a_dronename == theControllerInstance.droneNames[i])
				return theControllerInstance.droneCrosshair[i];
		return theControllerInstance.droneCrosshair[0];
	}


	/// <summary>
	/// The newest Globals wins: an older instance's whole GameObject is destroyed before this one
	/// registers itself.
	/// </summary>
	void Awake() {
		// First we check if there are any other instances conflicting
		if(theControllerInstance && this != theControllerInstance) {
			// If that is the case, we destroy other instances
			Destroy(theControllerInstance.gameObject);
		}

		// Here we save our singleton instance
		DontDestroyOnLoad(this);
		theControllerInstance = this;
		
		//Stuff to run once when the program first starts.
		//Making things persist between scenes
		currentPlatform = "iPhone";
		PlayerControlsCSharp.iPhoneSetup();
		if(Application.platform == RuntimePlatform.OSXEditor ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			currentPlatform = "MacOSX";
		}
		// Checked after the Mac test, so the result stays iPhone unless the platform is a Mac or
		// Windows editor or player.
		if(Application.platform == RuntimePlatform.WindowsEditor ||
			Application.platform == RuntimePlatform.WindowsPlayer)
		{
			currentPlatform = "Windows";
		}

		// Preferences
		preferencesControllerInstance = (PreferencesController)PreferencesController.theControllerInstance;
		// An existing preferences controller singleton is reused and the prefab is only
		// instantiated when none exists; music follows the same pattern.
		if(preferencesControllerInstance == null) {
			preferencesControllerInstance = (PreferencesController)Instantiate(preferencesControllerPrefab);
		}
		
		// Music
		musicControllerInstance = (MusicController)MusicController.theControllerInstance;
		if(musicControllerInstance == null) {
			musicControllerInstance = (MusicController)Instantiate(musicControllerPrefab);
		}
	}
}
