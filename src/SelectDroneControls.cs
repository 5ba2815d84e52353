/*
 * Drives a drone-selection screen built from GUITexture buttons. Awake hides the exit dialog and
 * places every widget by pixel inset, and Start loads the saved drone choice and starts the level
 * music. Update then reads mouse-up events in a fixed priority order: options, exit dialog,
 * arrows, checkmark. Left and right arrows cycle through the drone models, keeping only one
 * active, and refresh the missile, machine-gun, crosshair and speed indicators from Globals
 * lookups. The checkmark stores the chosen drone name in PreferencesController, synchronizes, and
 * loads the "iDrone" level.
 */
using UnityEngine;

[System.Serializable]
public class SelectDroneControls : MonoBehaviour {
	public Globals globalsPrefab;
	
	public AudioClip levelMusic;
	
	public GUITexture guiLeftArrow;
	public GUITexture guiRightArrow;
	public GUITexture guiCheckmark;
	public GUITexture guiSpeed1;
	public GUITexture guiSpeed2;
	public GUITexture guiSpeed3;
	
	/// <summary>
	/// Each of these two-entry arrays holds the normal look at index 0 and the highlighted look at
	/// index 1, as picked at the end of Update.
	/// </summary>
	public Texture[] guiLeftArrowTextures;
	public Texture[] guiRightArrowTextures;
	public Texture[] guiCheckmarkTextures;
	public Texture[] guiMissionTextures;
	public Texture[] guiMissionBorderTextures;
	public Texture[] guiMissionBackgroundTextures;
	
	public GUITexture guiMutedVolume;
	public GUITexture guiMusic;
	public Texture[] guiMutedVolumeTextures;
	public Texture[] guiMusicTextures;
	
	public GUITexture guiExit;
	public GUITexture guiAreYouSure;
	public GUITexture guiExitCancelled;
	public GUITexture guiExitConfirmed;
	
	public GUITexture guiOptions;
	/// <summary>
	/// The "Options" object found in Awake; while it is active, Update ignores all input on this
	/// screen.
	/// </summary>
	private GameObject gameOptionsScript;
	
	public MusicController musicControllerPrefab;
	
	private Globals globalsInstance;
	private PreferencesController preferencesControllerInstance;
	private MusicController musicControllerInstance;
	
	public bool horizontalOrientation = true;
	
	/// <summary>
	/// Index into droneModels of the one model left active; the arrows move it and the checkmark
	/// saves that model's name.
	/// </summary>
	public int selectedDroneIndex;
	
	/// <summary>
	/// The model names are matched against PreferencesController.selectedDrone and passed to the
	/// Globals stat lookups, so they must be the names Globals recognises.
	/// </summary>
	public GameObject[] droneModels;
	
	private int gSelectedMission = 0;
	private bool leftArrowDown = false;
	private bool rightArrowDown = false;
	private bool checkmarkDown = false;
	private bool launchMission = false;
	
	private bool newgameDown = false;
	private bool quitgameDown = false;
	private bool targetpracticeDown = false;
	private Rect newgameBounds;
	private Rect quitgameBounds;
	private Rect targetpracticeBounds;
	
	private Vector2 touchPoint;
	
	private Vector3 planeHiddenScale;
	private Vector3 planeScale;
	private Vector3 planeBigScale;
	private Vector3 planeCreditsScale;
	
	private float scaleFactor = 1.25f;
	
	private int max_drone_missiles=1;
	private int max_drone_clips=1;
	
	private int forward_force=0;
	
	public GUITexture guiMissileElement;
	/// <summary>
	/// Indexed directly by the missile count from Globals.getMissiles, so the array needs an entry
	/// for every count up to the largest one a drone returns.
	/// </summary>
	public Texture[] guiMissileTextures;
	
	public GUITexture guiMachineGunElement;
	/// <summary>
	/// Indexed by the clip count from Globals.getClips, with the same length requirement as the
	/// missile textures.
	/// </summary>
	public Texture[] guiMachineGunTextures;
	
	public GUITexture guiCrosshairElement;
	
	public void Awake() {
	
		guiAreYouSure.enabled         = false;
		guiExitCancelled.enabled      = false;
		guiExitConfirmed.enabled      = false;
		
		// The dialog sits at depth 2 and its two buttons at depth 3, so the buttons draw over it.
		// With scale zero, pixelInset alone gives the on-screen rectangle; on a 480x320 screen the
		// dialog is x 112, y 80, 256 by 160.
		guiAreYouSure.transform.position    = new Vector3(0, 0, 2);
		guiAreYouSure.transform.localScale  = new Vector3(0, 0, 0);
		guiAreYouSure.pixelInset            = new Rect(Screen.width/2 - 128, Screen.height/2 - 80, 256, 160);
		
		guiExitCancelled.transform.position   = new Vector3(0, 0, 3);
		guiExitCancelled.transform.localScale = new Vector3(0, 0, 0);
		// The cancel button sits 8 pixels in from the dialog's left edge and 8 below its top (y 72
		// against 80); on a 480-wide screen that is x 120.
		guiExitCancelled.pixelInset           = new Rect(Screen.width/2 - 128 + 8, Screen.height/2 - 72, 48, 48);
		
		guiExitConfirmed.transform.position   = new Vector3(0, 0, 3);
		guiExitConfirmed.transform.localScale = new Vector3(0, 0, 0);
		// Mirrors the cancel button against the right edge: 480/2 + 128 - 48 - 8 = 312 on a
		// 480-wide screen.
		guiExitConfirmed.pixelInset           = new Rect(Screen.width/2 + 128 - 48 - 8, Screen.height/2 - 72, 48, 48);
		
		gameOptionsScript = GameObject.Find("Options");
		// The options panel starts hidden; Update reopens it when the options button is released
		// over.
		gameOptionsScript.active = false;
		
		
		guiMissileElement.transform.position = Vector3.zero;
		guiMissileElement.transform.localScale = Vector3.zero;
		guiMissileElement.pixelInset = new Rect( Screen.width-72, Screen.height-64, 48, 48);
		
		guiMachineGunElement.transform.position = Vector3.zero;
		guiMachineGunElement.transform.localScale = Vector3.zero;
		guiMachineGunElement.pixelInset = new Rect( Screen.width-72, Screen.height-128, 48, 48);
		
		guiCrosshairElement.transform.position = Vector3.zero;
		guiCrosshairElement.transform.localScale = Vector3.zero;
		guiCrosshairElement.pixelInset = new Rect( Screen.width-72, Screen.height-192, 48, 48);
		
		guiLeftArrow.transform.position                         = Vector3.zero;
		guiLeftArrow.transform.localScale                       = Vector3.zero;
		// The arrows are centred at one quarter and three quarters of the screen width, 96 pixels
		// above the bottom.
		guiLeftArrow.pixelInset                                 = new Rect((Screen.width/4) - (64/2), 96, 64, 64);
		
		guiRightArrow.transform.position                        = Vector3.zero;
		guiRightArrow.transform.localScale                      = Vector3.zero;
		guiRightArrow.pixelInset                                = new Rect((Screen.width/4*3) - (64/2), 96, 64, 64);
		
		guiCheckmark.transform.position                         = Vector3.zero;
		guiCheckmark.transform.localScale                       = Vector3.zero;
		guiCheckmark.pixelInset                                 = new Rect((Screen.width/2) - (64/2), 64, 64, 64);
		
		guiExit.transform.position                              = Vector3.zero;
		guiExit.transform.localScale                            = Vector3.zero;
		guiExit.pixelInset                                      = new Rect(Screen.width - 48, 8, 32, 32);
		
		guiOptions.transform.position                            = Vector3.zero;
		guiOptions.transform.localScale                          = Vector3.zero;
		guiOptions.pixelInset                                    = new Rect(16, 8, 32, 32);
		
		guiSpeed1.transform.position = Vector3.zero;
		guiSpeed2.transform.localScale = Vector3.zero;
		guiSpeed3.transform.position = Vector3.zero;
		
		guiSpeed1.transform.localScale = Vector3.zero;
		guiSpeed2.transform.position = Vector3.zero;
		guiSpeed3.transform.localScale = Vector3.zero;
		// The three speed bars stack 48 pixels apart, centred on the left edge's vertical middle.
		guiSpeed1.pixelInset = new Rect( 16, Screen.height / 2 - 48, 48, 48);
		guiSpeed2.pixelInset = new Rect( 16, Screen.height / 2, 48, 48);
		guiSpeed3.pixelInset = new Rect( 16, Screen.height / 2 +48, 48, 48);
		
		guiSpeed1.active = true;
		guiSpeed2.active = true;
		guiSpeed3.active = true;
		
		guiMissileElement.enabled = true;
		guiMachineGunElement.enabled = true;
		guiCrosshairElement.enabled = true;
		guiLeftArrow.enabled = true;
		guiRightArrow.enabled = true;
		guiCheckmark.enabled = true;
		
		guiOptions.enabled = true;
		guiExit.enabled = true;
		
	}
	
	// Use this for initialization
	public void Start() {

		globalsInstance = Globals.theControllerInstance;
		// Reuses the existing Globals singleton if one is already there, and otherwise creates one
		// from the prefab, so both controllers below come from the same source.
		if(globalsInstance == null) globalsInstance = (Globals)Instantiate(globalsPrefab);
		
		preferencesControllerInstance = globalsInstance.preferencesControllerInstance;
		musicControllerInstance = globalsInstance.musicControllerInstance;
		
	    newgameDown = false;
	    quitgameDown = false;
	    targetpracticeDown = false;
	    launchMission = false;
	    gSelectedMission = 0;

	    if(musicControllerInstance == null) musicControllerInstance = (MusicController)Instantiate(musicControllerPrefab);
	    AudioListener.volume = PreferencesController.effectsVolume;
		    
			// Music only plays when the saved music volume is above zero; the clip is set either
			// way.
			if (musicControllerInstance) 
			{
		   		musicControllerInstance.setClip(levelMusic);
		   		if(PreferencesController.musicVolume>0)			
		   			musicControllerInstance.Play();
			}
	    
	    // If no model's name matches the saved drone, the index stays 0 and the first model is
	    // shown.
	    int i = 0;
	    selectedDroneIndex = 0;
	    foreach(GameObject g in droneModels) {
	    	if(g.name == PreferencesController.selectedDrone) {
	    		selectedDroneIndex = i;
	    		break;
	    	}
	    	i++;
	    }
	    i = 0;
	    foreach(GameObject g in droneModels) {
	    	if(i == selectedDroneIndex)
	    		g.active = true;
	    	else
	    		g.active = false;
	    	i++;
	    }
	    max_drone_missiles = Globals.getMissiles(PreferencesController.selectedDrone);
	    // Stats are read here from the saved drone name rather than from the model at
	    // selectedDroneIndex, so the two differ when the fallback to 0 was taken.
	    guiMissileElement.texture = guiMissileTextures[max_drone_missiles];
	    
	    max_drone_clips = Globals.getClips(PreferencesController.selectedDrone);
	    guiMachineGunElement.texture = guiMachineGunTextures[max_drone_clips];
	    
	    guiCrosshairElement.texture = Globals.getLaserTexture(PreferencesController.selectedDrone);
	    
	    // The speed display is a threshold count: bar 1 always, bar 2 above 50, bar 3 above 66. A
	    // forward force of 60 shows two bars; 70 shows three.
	    guiSpeed1.enabled = true;
	    guiSpeed2.enabled = false;
	    guiSpeed3.enabled = false;
	    forward_force = Globals.getForwardForce(PreferencesController.selectedDrone);
	    if( forward_force > 50 ) guiSpeed2.enabled = true;
	    if( forward_force > 66 ) guiSpeed3.enabled = true;
	    
			launchMission = false;
	}
	
	// Update is called once per frame
	public void Update() {
	
		if(gameOptionsScript.active)
			return;
		
		if(launchMission)
			return;
		
		// Actions fire on release, not on press. Each branch returns, so the first hit wins:
		// dialog buttons are checked before the exit button and arrows, and a release never
		// triggers two actions.
		if(Input.GetMouseButtonUp(0)) {
		
			if(guiOptions.HitTest(Input.mousePosition) && guiOptions.enabled) {
			
				gameOptionsScript.active = true;
				return;
			}
			
			
			if(guiExitConfirmed.HitTest(Input.mousePosition) && guiExitConfirmed.enabled) {
				// Preferences are synchronized before leaving, but the drone shown on screen is
				// not stored on this path; only the checkmark saves it.
				preferencesControllerInstance.Synchronize();
				
				Application.LoadLevel("iDrone");
				return;
			}
			if(guiExitCancelled.HitTest(Input.mousePosition) && guiExitCancelled.enabled) {
				guiAreYouSure.enabled         = false;
				guiExitCancelled.enabled      = false;
				guiExitConfirmed.enabled      = false;
				return;
			}
			if(guiExit.HitTest(Input.mousePosition) && guiExit.enabled) {
				guiAreYouSure.enabled         = true;
				guiExitCancelled.enabled      = true;
				guiExitConfirmed.enabled      = true;
				return;
			}
			// A tap inside the open dialog, off its buttons, reaches nothing beneath it.
			if(guiAreYouSure.HitTest(Input.mousePosition) && guiAreYouSure.enabled)
				return;
			
			// Wraps backwards: with three models, index 0 goes to 2. The old model is hidden
			// before the index changes, so only one stays active.
			if(guiLeftArrow.HitTest(Input.mousePosition) && guiLeftArrow.enabled) {
				droneModels[selectedDroneIndex].active = false;
				leftArrowDown = false;
				selectedDroneIndex--;
				if(selectedDroneIndex < 0) 
					selectedDroneIndex = droneModels.Length - 1;
				droneModels[selectedDroneIndex].active = true;
				max_drone_missiles = Globals.getMissiles(droneModels[selectedDroneIndex].name);
				guiMissileElement.texture = guiMissileTextures[max_drone_missiles];
				max_drone_clips = Globals.getClips(droneModels[selectedDroneIndex].name);
				guiMachineGunElement.texture = guiMachineGunTextures[max_drone_clips];
				guiCrosshairElement.texture = Globals.getLaserTexture(droneModels[selectedDroneIndex].name);
				forward_force = Globals.getForwardForce(droneModels[selectedDroneIndex].name);
				guiSpeed1.enabled = true;
				guiSpeed2.enabled = false;
				guiSpeed3.enabled = false;
    			if( forward_force > 50 ) guiSpeed2.enabled = true;
    			if( forward_force > 66 ) guiSpeed3.enabled = true;
				return;
			}
			// Wraps forwards: with three models, index 2 goes to 0. The indicators are refreshed
			// in the same way as for the left arrow.
			if(guiRightArrow.HitTest(Input.mousePosition) && guiRightArrow.enabled) {
				droneModels[selectedDroneIndex].active = false;
				rightArrowDown = false;
				selectedDroneIndex++;
				if(selectedDroneIndex >= droneModels.Length ) 
					selectedDroneIndex = 0;
                droneModels[selectedDroneIndex].active = true;
				max_drone_missiles = Globals.getMissiles(droneModels[selectedDroneIndex].name);
				guiMissileElement.texture = guiMissileTextures[max_drone_missiles];
				max_drone_clips = Globals.getClips(droneModels[selectedDroneIndex].name);
				guiMachineGunElement.texture = guiMachineGunTextures[max_drone_clips];
				guiCrosshairElement.texture = Globals.getLaserTexture(droneModels[selectedDroneIndex].name);
				forward_force = Globals.getForwardForce(droneModels[selectedDroneIndex].name);
				guiSpeed1.enabled = true;
				guiSpeed2.enabled = false;
				guiSpeed3.enabled = false;
    			if( forward_force > 50 ) guiSpeed2.enabled = true;
    			if( forward_force > 66 ) guiSpeed3.enabled = true;
				return;
			}
			if(guiCheckmark.HitTest(Input.mousePosition) && guiCheckmark.enabled) {
			    // The name is written before Synchronize so the persisted preferences carry the
			    // new choice into the next level.
			    PreferencesController.selectedDrone = droneModels[selectedDroneIndex].name;
				preferencesControllerInstance.Synchronize();
				Application.LoadLevel("iDrone");
				return;
			}
		}
		
		bool ok;
		// On iPhone a button is highlighted only while a finger is down on it, since there is no
		// hover; on other platforms the pointer highlights it just by being over it.
		if(globalsInstance.currentPlatform == "iPhone")
			ok = Input.GetMouseButton(0);
		else
			ok = true;
			
		if(guiCheckmark.enabled) {
			// Texture index 1 when highlighted, 0 otherwise; disabled buttons keep whatever
			// texture they last had.
			guiCheckmark.texture                    = guiCheckmarkTextures[ok && guiCheckmark.HitTest(Input.mousePosition) ? 1 : 0];
		}
		
		if(guiRightArrow.enabled) {
			guiRightArrow.texture                   = guiRightArrowTextures[ok && guiRightArrow.HitTest(Input.mousePosition) ? 1 : 0];
			
		}
		if(guiLeftArrow.enabled ) {
			guiLeftArrow.texture                    = guiLeftArrowTextures[ok && guiLeftArrow.HitTest(Input.mousePosition) ? 1 : 0];
		}
	}
	
	public void FixedUpdate() {
	}
}
