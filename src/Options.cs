/*
 * Shows a modal options window that pauses time while enabled. Its sliders and toggles change
 * effect volume, music volume, target beacons, target laser and unlimited missiles. Volume changes
 * take effect live every GUI frame. OK writes everything to PreferencesController, synchronizes
 * and sets didChange. Cancel restores the volumes saved when the window opened. Either button
 * deactivates the "Options" object, which resets time.
 */
using UnityEngine;

[System.Serializable]
public class Options : MonoBehaviour
{
	/// <summary>
	/// Static flag raised after OK, for other code to notice that preferences changed.
	/// </summary>
	public static bool	didChange = false;
	
	public float 	effectsVolumeSlider = 100;
	public float 	musicVolumeSlider = 100;
	
	public bool	showTargetBeaconsToggle = true;
	public bool	showTargetLightToggle = false;
	public bool	infiniteMissilesToggle = false;
		
	public Texture soundTexture;
	public Texture musicTexture;
	public Texture okTexture;
	public Texture cancelTexture;
	
	public Texture targetBeaconTexture;
	public Texture infiniteMissileTexture;
	
	public GUISkin customWindow;
	
	private 	GUITexture	OptionsBackgroundGuiTexture = null;
	
	/// <summary>
	/// -1 marks "not captured yet": the next OnGUI records the current volumes, reloads the
	/// controls, and sets the slider positions from those values.
	/// </summary>
	private 	float		SavedAudioListenerVolume = -1;
	private 	float		SavedMusicVolume = -1;
	public 	bool		SavedShowTargetBeacon = false;
	public 	bool		SavedShowTargetLight = false;
	public 	bool		SavedInfiniteMissiles = false;
	
	PreferencesController preferencesControllerInstance;
	MusicController musicControllerInstance;

	public void Start()
	{
		SavedAudioListenerVolume = -1;
		SavedMusicVolume = -1;
	
		preferencesControllerInstance = (PreferencesController) PreferencesController.theControllerInstance;
		SavedShowTargetBeacon = PreferencesController.showTargetBeacon;
		SavedShowTargetLight = PreferencesController.showTargetLight;
		SavedInfiniteMissiles = PreferencesController.infiniteMissiles;
			
		musicControllerInstance = (MusicController) MusicController.theControllerInstance;
			
		Time.timeScale = 0;
	}
	
	public void OnEnable()
	{
		// Pausing on enable and resuming on disable ties game time to whether the window is shown.
		Time.timeScale = 0;
	}
	
	public void OnDisable()
	{
		Time.timeScale = 1;
	}
	
	public void OnGUI()
	{
		GUI.skin = customWindow;
        GUI.color = Color.white;
		GUI.backgroundColor = Color.white;
		
		// This snapshot is what Cancel restores; it is taken again each time the window opens,
		// because both buttons reset the values to -1.
		if(-1 == SavedAudioListenerVolume)
		{
			SavedAudioListenerVolume = AudioListener.volume;
			effectsVolumeSlider = SavedAudioListenerVolume * 100;
		}
		
		if(-1 == SavedMusicVolume)
		{
			SavedMusicVolume = musicControllerInstance.GetVolume();
			musicVolumeSlider = SavedMusicVolume * 100;
			showTargetBeaconsToggle = SavedShowTargetBeacon;
			showTargetLightToggle = SavedShowTargetLight;
			infiniteMissilesToggle = SavedInfiniteMissiles;
		}
		
		// The 460x300 box is centred; on a 960x640 screen left is 250 and top is 170.
		int left = Screen.width / 2 - 230;
		int top = (Screen.height / 2) - 150;
		
		// make the back screen
		GUI.Box(new Rect(left, top, 460, 300), new GUIContent("Options"));		

		// two sliders for volumes for sound effects and music
		effectsVolumeSlider = TextureLabelSlider(new Rect(left + 50, top + 50, 300, 30), effectsVolumeSlider, 100, soundTexture); 
		musicVolumeSlider = TextureLabelSlider(new Rect(left + 50, top + 100, 300, 30), musicVolumeSlider, 100, musicTexture); 

		// Sliders run from 0 to 100 and volumes from 0 to 1, so a slider at 40 gives a volume of
		// 0.4.
		AudioListener.volume = effectsVolumeSlider / 100;
		musicControllerInstance.SetVolume(musicVolumeSlider / 100);

		// Music is stopped at zero volume rather than left playing silently.
		if(musicControllerInstance.GetVolume() != 0)
			musicControllerInstance.Play();
		else
			musicControllerInstance.Stop();

		// picture/caption box for targeting beacon feature
		GUI.Box(new Rect(left + 5, top + 150, 142, 64), new GUIContent("Show target beacons"));
		showTargetBeaconsToggle = GUI.Toggle(new Rect(left + 47, top + 166, 48, 48), showTargetBeaconsToggle, string.Empty);

		// picture/caption box for infinite missile feature
		GUI.Box(new Rect(left + 157, top + 150, 142, 64), new GUIContent("Unlimited weapons"));
		infiniteMissilesToggle = GUI.Toggle(new Rect(left + 199, top + 166, 48, 48), infiniteMissilesToggle, string.Empty);

		// picture/caption box for target laser feature
		GUI.Box(new Rect(left + 309, top + 150, 142, 64), new GUIContent("Show target laser"));
		showTargetLightToggle = GUI.Toggle(new Rect(left + 351, top + 166, 48, 48), showTargetLightToggle, string.Empty);

		// if the buttons to accept preferences and volumes are pressed
	    if(GUI.Button(new Rect(left + 390, top + 240,48,48), okTexture))
	    {
			// Resetting the snapshot makes the next opening read fresh values.
			SavedAudioListenerVolume = -1;
			SavedMusicVolume = -1;
			
		    PreferencesController.effectsVolume = effectsVolumeSlider / 100;
		    PreferencesController.musicVolume = musicVolumeSlider / 100;
		    PreferencesController.showTargetBeacon = showTargetBeaconsToggle;
		    PreferencesController.showTargetLight = showTargetLightToggle;
		    SavedShowTargetBeacon = showTargetBeaconsToggle;
		    SavedShowTargetLight = showTargetLightToggle;
		    PreferencesController.infiniteMissiles = infiniteMissilesToggle;
		    SavedInfiniteMissiles = infiniteMissilesToggle;
		    
   		    preferencesControllerInstance.Synchronize();
   		    
   		    
			didChange = true;
   
   		    // Time is resumed here too, before the object is deactivated.
   		    Time.timeScale = 1;
			GameObject.Find("Options").active = false;
		}

		// if this button is pressed, restore saved user preferences
	    if(GUI.Button(new Rect(left + 330, top + 240,48,48), cancelTexture))
	    {
		    // Only volumes are rolled back here; the toggles are not written, so they reload from
		    // the saved fields next time.
		    AudioListener.volume = SavedAudioListenerVolume;
		    musicControllerInstance.SetVolume(SavedMusicVolume);
		    SavedAudioListenerVolume = -1;
		    SavedMusicVolume = -1;

		    Time.timeScale = 1;
		    GameObject.Find("Options").active = false;
		}
	}
	
	/// <summary>
	/// The slider sits one full label width to the right of its text label, and 3 pixels lower.
	/// </summary>
	public float LabelSlider( Rect screenRect, float sliderValue, float sliderMaxValue, string labelText )
	{
       	GUI.Label(screenRect, labelText);
       	
       	screenRect.x += screenRect.width;
       	screenRect.y += 3;
       	
       	sliderValue = GUI.HorizontalSlider( screenRect, sliderValue, 0.0f, sliderMaxValue ); 
       	
       	return sliderValue;
	}

	/// <summary>
	/// The slider is 64 pixels right of the icon and 12 pixels lower, and it keeps the rect's
	/// width.
	/// </summary>
	public float TextureLabelSlider( Rect screenRect, float sliderValue, float sliderMaxValue, Texture labelTexture )
	{
       	GUI.Label(screenRect, labelTexture);
       	
       	screenRect.x += 64;
       	screenRect.y += 12;
       	
       	sliderValue = GUI.HorizontalSlider( screenRect, sliderValue, 0.0f, sliderMaxValue ); 
       	
       	return sliderValue;
	}

	public void Update()
	{
	}	
}
