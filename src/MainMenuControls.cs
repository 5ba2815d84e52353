/*
 * Runs the main menu: it sets up the screen and music, then turns clicks or touches on GUITexture
 * buttons into scene loads, an info overlay, a credits view or quitting. Start pulls the shared
 * controllers from Globals and applies the stored effect and music volumes. Each Update first
 * waits out gNextActiveTime and yields while the options panel is open, then tests the buttons in
 * a fixed order. Last, it swaps the hover textures. Before any scene load or the credits view, the
 * preferences are synchronized.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuControls : MonoBehaviour
{
	public AudioClip levelMusic;
	
	public Globals globalsInstance;

	/// <summary>
	/// The "Options" scene object; its active flag doubles as the "options panel is open" state
	/// that Update checks.
	/// </summary>
	private GameObject gameOptionsScript;

	public GUITexture newGamePlane;
	public GUITexture quitGamePlane;
	public GUITexture targetPracticePlane;
	public GUITexture selectDronePlane;
	public GUITexture creditsPlane;
	public GUITexture iDronePlane;
	public GUITexture domainPlane;
	public GUITexture loadingPlane;
	public GUITexture guiVolume;
	public GUITexture guiMusic;
	public GUITexture guiOptions;
	public GUITexture guiAwards;
	public GUITexture guiHomeButton;
	public GUITexture guiShowInfo;
	public GUITexture guiHideInfo;

	public Texture[] quitGameTextures;
	public Texture[] newGameTextures;
	public Texture[] targetPracticeTextures;
	public Texture[] selectDroneTextures;
	public Texture[] guiVolumeMutedTextures;
	public Texture[] guiMusicTextures;
	public Texture[] controlsTextures;

	bool 		newgameDown = false;
	bool 		selectdroneDown = false;
	bool 		quitgameDown = false;
	bool 		targetpracticeDown = false;
	Vector2 	touchPoint;
	
	public bool horizontalOrientation;
	
	PreferencesController preferencesControllerInstance;
	MusicController musicControllerInstance;
	
	public bool gShowGUIControls = true;
	public Vector2 gCurrentScreenResolution;
	/// <summary>
	/// Update ignores all input until Time.time reaches this value, giving a one second pause after
	/// Start, after closing options and after hiding the info overlay.
	/// </summary>
	public float gNextActiveTime;
	
	public void Awake()
	{
      gNextActiveTime = Time.time;
      gShowGUIControls = true;
      gameOptionsScript = GameObject.Find("Options");
      // Deactivated here so the options panel starts hidden; the guiOptions button activates it
      // again.
      gameOptionsScript.active = false;
	}
	
	public void Start()
	{
		globalsInstance = Globals.theControllerInstance;
		preferencesControllerInstance = globalsInstance.preferencesControllerInstance;
		musicControllerInstance = globalsInstance.musicControllerInstance;
		
		// Only on iPhone is the resolution forced, to 480x320 landscape or 320x480 portrait,
		// chosen by horizontalOrientation.
		if(globalsInstance.currentPlatform == "iPhone")
			if(horizontalOrientation)
					Screen.SetResolution(480, 320, true);
				else
					Screen.SetResolution(320, 480, true);
		gCurrentScreenResolution.x = Screen.currentResolution.width;
		gCurrentScreenResolution.y = Screen.currentResolution.height;
				
		// On desktop platforms the hide-info overlay uses the second controls texture, so
		// controlsTextures needs at least two entries there.
		if(globalsInstance.currentPlatform == "MacOSX" || globalsInstance.currentPlatform == "Windows")
			guiHideInfo.texture = controlsTextures[1];

		newgameDown = false;
		selectdroneDown = false;
		quitgameDown = false;
		targetpracticeDown = false;

		creditsPlane.enabled = false;		
		loadingPlane.enabled = false;
		guiHideInfo.enabled = false;

		preferencesControllerInstance = (PreferencesController) PreferencesController.theControllerInstance;
				
		// Effects volume goes to the global listener, while music is set on the music controller
		// separately.
		AudioListener.volume = PreferencesController.effectsVolume;
		musicControllerInstance.setClip(levelMusic);
		musicControllerInstance.SetVolume(PreferencesController.musicVolume);

		// Music is started only for a volume above zero, so a stored volume of 0 keeps it silent.
		if(PreferencesController.musicVolume > 0)
			musicControllerInstance.Play();

      	gNextActiveTime = Time.time + 1;
	}
	
	
	// Update is called once per frame
	public void Update () {
		
 		if(Time.time < gNextActiveTime)
         	return;
				
		// While options are open, the deadline keeps moving a second ahead, so clicks stay blocked
		// for a second after the panel closes.
		if(gameOptionsScript.active)
		{
		  		gNextActiveTime = Time.time + 1;
			return;
		}
		

		// && binds tighter than ||, so this reads (not iPhone and mouse pressed this frame) or
		// (iPhone, last touch Began or Moved, and no button held).
		if(globalsInstance.currentPlatform != "iPhone" && Input.GetMouseButtonDown(0) == true || (globalsInstance.currentPlatform == "iPhone" && (PlayerControlsCSharp.lastTouchEvent == (int) PlayerControlsCSharp.TouchEvent.Began || PlayerControlsCSharp.lastTouchEvent == (int) PlayerControlsCSharp.TouchEvent.Moved) && !Input.GetMouseButton(0)))
		{
			// Home, options, awards and the info toggles return at once; the four menu buttons
			// below do not, but each disables the others, so a later check in the same frame fails
			// its enabled test.
			if(guiHomeButton.HitTest(Input.mousePosition) && guiHomeButton.enabled)
			{
			    Application.Quit();
			    return;
			}
			
			if(guiOptions.HitTest(Input.mousePosition) && guiOptions.enabled)
			{
				gameOptionsScript.active = true;
			    return;
			}
			
			if(guiAwards.HitTest(Input.mousePosition) && guiAwards.enabled)
			{
		        loadingPlane.enabled = true;
		        newGamePlane.enabled = false;
      	        selectDronePlane.enabled = false;
		        quitGamePlane.enabled = false;
		        targetPracticePlane.enabled = false;
			    	    
   		        // Preferences are synchronized before every scene change from this menu.
   		        preferencesControllerInstance.Synchronize();
					
				Application.LoadLevel("iDroneAwards");			    
			    return;
			}

			// Showing info hides every menu control and leaves only the hide-info overlay
			// clickable.
			if(guiShowInfo.HitTest(Input.mousePosition) && guiShowInfo.enabled)
			{
		        newGamePlane.enabled = false;
      	        selectDronePlane.enabled = false;
		        quitGamePlane.enabled = false;
		        targetPracticePlane.enabled = false;
		        iDronePlane.enabled = false;
		        domainPlane.enabled = false;
		        guiVolume.enabled = false;
        		guiMusic.enabled = false;
		        guiOptions.enabled = false;
		        guiAwards.enabled = false;
				guiHideInfo.enabled = true;
		        guiShowInfo.enabled = false;
			    return;
			}
			
			if(guiHideInfo.HitTest(Input.mousePosition) && guiHideInfo.enabled)
			{
		        newGamePlane.enabled = true;
      	        selectDronePlane.enabled = true;
		        quitGamePlane.enabled = true;
		        targetPracticePlane.enabled = true;
		        iDronePlane.enabled = true;
		        domainPlane.enabled = true;
		        guiVolume.enabled = true;
        		guiMusic.enabled = true;
		        guiOptions.enabled = true;
		        guiAwards.enabled = true;
				guiHideInfo.enabled = false;
		        guiShowInfo.enabled = true;
		        // The reset here stops the same click from reaching a menu button it just
		        // re-enabled.
		        gNextActiveTime = Time.time + 1;
			    return;
			}
			
			
		    // New game, select drone and target practice follow one pattern: show the loading
		    // plane, hide the four menu buttons, sync preferences, load the scene.
		    if(newGamePlane.HitTest(Input.mousePosition) && newGamePlane.enabled)
		    {
		        loadingPlane.enabled = true;
		        newGamePlane.enabled = false;
      	        selectDronePlane.enabled = false;
		        quitGamePlane.enabled = false;
		        targetPracticePlane.enabled = false;
			    	    
   		        preferencesControllerInstance.Synchronize();
      
		      	Application.LoadLevel("iDrone1");			    			        
		    }

		    if(selectDronePlane.HitTest(Input.mousePosition) && selectDronePlane.enabled)
		    {
		        loadingPlane.enabled = true;
		        newGamePlane.enabled = false;
      	        selectDronePlane.enabled = false;
		        quitGamePlane.enabled = false;
		        targetPracticePlane.enabled = false;
			    
			    preferencesControllerInstance.Synchronize();
				
				Application.LoadLevel("iDroneSelect");			    			        
		    }

	 	    if(targetPracticePlane.HitTest(Input.mousePosition) && targetPracticePlane.enabled)
		    {
		        loadingPlane.enabled = true;
		        newGamePlane.enabled = false;
      	        selectDronePlane.enabled = false;
		        quitGamePlane.enabled = false;
		        targetPracticePlane.enabled = false;
			    
			    preferencesControllerInstance.Synchronize();
			    
		      	Application.LoadLevel("iDrone2");			    			        
		    }

            // Quit does not exit; it shows credits, hides the menu, and on non-iPhone platforms
            // enables the home button, whose click calls Application.Quit.
            if(quitGamePlane.HitTest(Input.mousePosition) && quitGamePlane.enabled)
			{
	    		 
		    	creditsPlane.enabled = true;
			    newGamePlane.enabled = false;
      	        selectDronePlane.enabled = false;
		        quitGamePlane.enabled = false;
		        targetPracticePlane.enabled = false;
		        iDronePlane.enabled = false;
		        domainPlane.enabled = false;
		        guiShowInfo.enabled = false;
		        guiVolume.enabled = false;
        		guiMusic.enabled = false;
		        guiOptions.enabled = false;
		        guiAwards.enabled = false;
		        if(globalsInstance.currentPlatform != "iPhone")
			        guiHomeButton.enabled = true;
				
	   		    preferencesControllerInstance.Synchronize();
			}
		}
		
		
		
		// Hover highlighting runs on every frame on desktop, but on iPhone only while a touch is
		// held.
		if(globalsInstance.currentPlatform != "iPhone" || (globalsInstance.currentPlatform == "iPhone" && Input.GetMouseButton(0)))
		{
	        // Index 1 is the highlighted texture when the pointer is over the button, otherwise
	        // index 0.
	        if(newGamePlane.enabled == true)
	            newGamePlane.texture = newGameTextures[newGamePlane.HitTest(Input.mousePosition)?1:0];
            
	        if(quitGamePlane.enabled == true)
	            quitGamePlane.texture = quitGameTextures[quitGamePlane.HitTest(Input.mousePosition)?1:0];
      
	        if(targetPracticePlane.enabled == true)
	            targetPracticePlane.texture = targetPracticeTextures[targetPracticePlane.HitTest(Input.mousePosition)?1:0];
  
	        if(selectDronePlane.enabled == true)
	            selectDronePlane.texture = selectDroneTextures[selectDronePlane.HitTest(Input.mousePosition)?1:0];
		}			
	}
}
