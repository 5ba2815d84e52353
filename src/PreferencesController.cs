using UnityEngine;

/// <summary>
/// The player's saved choices. The screens read and set the static values directly; Awake reads
/// them back from PlayerPrefs and Synchronize writes them there, so a choice is kept across scene
/// loads and from one run to the next.
/// </summary>
[System.Serializable]
public class PreferencesController : MonoBehaviour
{
	public static float effectsVolume = 1;
	public static float musicVolume = 1;
	public static bool showTargetBeacon = true;
	public static bool showTargetLight = false;
	public static bool infiniteMissiles = false;
	public static string selectedDrone = string.Empty;
	public static bool haveMedal1 = false;
	public static bool haveMedal2 = false;
	public static bool haveMedal3 = false;
	public static bool haveMedal4 = false;

	public static System.Object theControllerInstance = null;

	public void Awake()
	{
		// Only one instance is kept, as with the music controller: a newer one destroys the
		// earlier one's object and stays alive across scene loads.
		if(theControllerInstance != null && this != theControllerInstance)
			UnityEngine.Object.Destroy(((PreferencesController) theControllerInstance).gameObject);

		UnityEngine.Object.DontDestroyOnLoad(this);
		theControllerInstance = this;

		// Anything never saved keeps its default.
		effectsVolume = PlayerPrefs.GetFloat("effectsVolume", 1);
		musicVolume = PlayerPrefs.GetFloat("musicVolume", 1);
		showTargetBeacon = PlayerPrefs.GetInt("showTargetBeacon", 1) == 1;
		showTargetLight = PlayerPrefs.GetInt("showTargetLight", 0) == 1;
		infiniteMissiles = PlayerPrefs.GetInt("infiniteMissiles", 0) == 1;
		selectedDrone = PlayerPrefs.GetString("selectedDrone", string.Empty);
		haveMedal1 = PlayerPrefs.GetInt("haveMedal1", 0) == 1;
		haveMedal2 = PlayerPrefs.GetInt("haveMedal2", 0) == 1;
		haveMedal3 = PlayerPrefs.GetInt("haveMedal3", 0) == 1;
		haveMedal4 = PlayerPrefs.GetInt("haveMedal4", 0) == 1;
	}

	public void Synchronize()
	{
		PlayerPrefs.SetFloat("effectsVolume", effectsVolume);
		PlayerPrefs.SetFloat("musicVolume", musicVolume);
		PlayerPrefs.SetInt("showTargetBeacon", showTargetBeacon ? 1 : 0);
		PlayerPrefs.SetInt("showTargetLight", showTargetLight ? 1 : 0);
		PlayerPrefs.SetInt("infiniteMissiles", infiniteMissiles ? 1 : 0);
		PlayerPrefs.SetString("selectedDrone", selectedDrone);
		PlayerPrefs.SetInt("haveMedal1", haveMedal1 ? 1 : 0);
		PlayerPrefs.SetInt("haveMedal2", haveMedal2 ? 1 : 0);
		PlayerPrefs.SetInt("haveMedal3", haveMedal3 ? 1 : 0);
		PlayerPrefs.SetInt("haveMedal4", haveMedal4 ? 1 : 0);
		PlayerPrefs.Save();
	}
}
