using UnityEngine;

/// <summary>
/// Static preferences survive scene loads without any instance. The per-drone arrays need the
/// persistent instance.
/// </summary>
[System.Serializable]
public class GlobalsController : MonoBehaviour
{
	public static bool preferenceMuted = false;
	public static bool preferenceMusicMuted = false;
	public static float effectsVolume = 1;
	public static float musicVolume = 1;
	public static bool showTargetBeacon = true;
	public static string selectedDrone = string.Empty;
	/// <summary>
	/// These are parallel arrays indexed like droneNames. Unknown names fall back to index 0, which
	/// must exist.
	/// </summary>
	public string[] droneNames;
	public int[] droneMissiles;
	public int[] droneForwardForce;

	public string currentPlatform;

	// Singleton instance
	public static GlobalsController theControllerInstance = null;

	// Method to query values
	public static int getMissiles(string a_dronename)
	{
		if(null==theControllerInstance)
			return 4;
		for(int i = 0; i < theControllerInstance.droneNames.Length; i++)
			if(a_dronename == theControllerInstance.droneNames[i])
				return theControllerInstance.droneMissiles[i];
		return theControllerInstance.droneMissiles[0];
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
		if(Application.platform == RuntimePlatform.OSXEditor ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			currentPlatform = "MacOSX";
		}
		if(Application.platform == RuntimePlatform.WindowsEditor ||
			Application.platform == RuntimePlatform.WindowsPlayer)
		{
			currentPlatform = "Windows";
		}
	}
}
