/*
 * A menu screen where the player pages through mission pictures with left and right arrow buttons
 * and launches the chosen mission with a checkmark, beside options and exit-confirmation buttons.
 * Awake lays out the exit dialog and the corner buttons in screen pixels and hides the options
 * object. Start takes the shared Globals, or creates one from a prefab, reads its preferences and
 * music controllers, and starts the level music. Update acts only when registered: it handles
 * mouse releases in a fixed priority order, then swaps each button between its normal and pressed
 * texture. gSelectedMission both indexes the mission pictures and chooses the scene the checkmark
 * loads.
 */
using UnityEngine;


[System.Serializable]
public class SelectMissionControls : MonoBehaviour
{
	/// <summary>
	/// Instantiated in Start only when Globals.theControllerInstance is null; globalsInstance then
	/// holds whichever Globals is in use.
	/// </summary>
	public Globals globalsPrefab;	
	public Globals globalsInstance;
	

	//Our music
	public AudioClip levelMusic;
			
	public GUITexture guiLeftArrow;
	public GUITexture guiRightArrow;
	public GUITexture guiCheckmark;
	public GUITexture guiMission;
	public GUITexture guiMissionBorder;
	public GUITexture guiMissionBackground;

	/// <summary>
	/// Each button's texture array holds its normal look at index 0 and its pressed look at index
	/// 1, picked at the end of Update.
	/// </summary>
	public Texture[] guiLeftArrowTextures;
	public Texture[] guiRightArrowTextures;
	public Texture[] guiCheckmarkTextures;
	/// <summary>
	/// One picture per mission; gSelectedMission indexes this array, so its length sets the arrows'
	/// wrap-around range and it needs at least one entry.
	/// </summary>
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

	//Environment
	private GameObject gameOptionsScript;
	private GameObject gameRegisterScript;

	//Control State

	private int gSelectedMission = 0;

	private bool leftArrowDown = false;
	private bool rightArrowDown = false;
	private bool checkmarkDown = false;
	private bool launchMission = false;
	private bool newgameDown = false;
	private bool quitgameDown = false;
	private bool targetpracticeDown = false;

	Rect  newgameBounds;
	Rect  quitgameBounds;
	Rect  targetpracticeBounds;

	Vector2 touchPoint;

	Vector3       planeHiddenScale;
	Vector3       planeScale;
	Vector3       planeBigScale;
	Vector3       planeCreditsScale;

	float scaleFactor = 1.25f;
	
	//Globals
	private PreferencesController preferencesControllerInstance;
	private MusicController musicControllerInstance;
	
	public bool horizontalOrientation = true;

	/// <summary>
	/// With the transform's position and scale at zero, each pixelInset alone places the element in
	/// screen pixels from the bottom-left corner. On a 1024x768 screen the dialog spans x 384 to
	/// 640 and y 304 to 464, and the two 48-pixel buttons sit inside it at x 392 and x 584, both
	/// from y 312.
	/// </summary>
	public void Awake()
	{
			
		// Titlebar display
		guiAreYouSure.enabled = false;
		guiExitCancelled.enabled = false;
		guiExitConfirmed.enabled = false;
		guiAreYouSure.transform.position = new Vector3(0, 0, 2);
		guiAreYouSure.transform.localScale = Vector3.zero;
		guiAreYouSure.pixelInset = new Rect(Screen.width/2 - 128, Screen.height/2 - 80, 256,160);
		// The buttons get z 3 against the dialog's 2 so they draw on top of it.
		guiExitCancelled.transform.position = new Vector3(0, 0, 3);
		guiExitCancelled.transform.localScale = Vector3.zero;
		guiExitCancelled.pixelInset = new Rect(Screen.width/2 - 120, Screen.height/2 - 72, 48,48);
		guiExitConfirmed.transform.position = new Vector3(0, 0, 3);
		guiExitConfirmed.transform.localScale = Vector3.zero;
		guiExitConfirmed.pixelInset = new Rect(Screen.width/2 + 72, Screen.height/2 - 72, 48,48);
		
		// Find returns only active objects, so an active object named Options must be in the scene
		// here; deactivating it hides the options screen, and Update reads its active flag as open
		// or closed.
		gameOptionsScript = GameObject.Find("Options");
		gameOptionsScript.active = false;
		
		gameRegisterScript = GameObject.Find("Register");
		
		guiOptions.transform.position = Vector3.zero;
		guiOptions.transform.localScale = Vector3.zero;
		guiOptions.pixelInset = new Rect(16,8,32,32);
		guiOptions.active = true;
				
		guiExit.transform.position = Vector3.zero;
		guiExit.transform.localScale = Vector3.zero;
		// Screen.width - 48 leaves the same 16-pixel margin on the right that the options button
		// has on the left.
		guiExit.pixelInset = new Rect((Screen.width - 48),8,32,32);
		guiExit.active = true;
	}

	public void Start () 
	{
		// Reuse the existing Globals or create one from the prefab, so the two controller
		// references below are read from a live object.
		globalsInstance = Globals.theControllerInstance;
		
		if(null == globalsInstance)
			globalsInstance = (Globals) Instantiate(globalsPrefab);
		
		preferencesControllerInstance = globalsInstance.preferencesControllerInstance;
		musicControllerInstance = globalsInstance.musicControllerInstance;

		// Ensure we have no input running
		newgameDown = false;
		quitgameDown = false;
		targetpracticeDown = false;
				
		launchMission = false;
				
		gSelectedMission = 0;
		
		// Effects volume sets the global listener volume; the music starts only when the music
		// volume preference is above zero.
		AudioListener.volume = PreferencesController.effectsVolume;
		
		// Unity objects convert to false when null or destroyed, so a missing music controller
		// just skips the music.
		if(musicControllerInstance)
        {
			musicControllerInstance.setClip( levelMusic );
			if(PreferencesController.musicVolume > 0)
				musicControllerInstance.Play();	
			
		}		 		
	}
	
	
	// Update is called once per frame
	public void Update () 
	{		
		//Check Registration
		if(!Register.isRegistered)
		{
			// While unregistered, the arrows and checkmark are hidden and the rest of Update is
			// skipped, so the options and exit buttons also ignore taps.
			guiLeftArrow.enabled = false;
			guiRightArrow.enabled = false;
			guiCheckmark.enabled = false;
		}
		else
		{
			guiLeftArrow.enabled = true;
			guiRightArrow.enabled = true;
			guiCheckmark.enabled = true;
			
			//Do not process any input while the options screen is up
			if(gameOptionsScript.active)
				return;
				
			// launchMission stays true once the checkmark fires, so no further input is handled
			// while the mission scene loads.
			if(launchMission)
				return;
						
			// Actions fire on button release; the order sets priority when buttons overlap, so while
			// the exit dialog is open its buttons win over the exit button and the arrows.
			if( Input.GetMouseButtonUp(0) )
			{			
				// Opening options returns at once; from the next frame the early return above
				// blocks all input until the Options object is inactive again.
				if(guiOptions.HitTest(Input.mousePosition) && guiOptions.enabled)
				{
					gameOptionsScript.active = true;
					return;
				}
				else
				if(guiExitConfirmed.HitTest(Input.mousePosition) && guiExitConfirmed.enabled)
				{				
					preferencesControllerInstance.Synchronize();	
					Application.LoadLevel("iDrone");
					return;
				}
				else
				if(guiExitCancelled.HitTest(Input.mousePosition) && guiExitCancelled.enabled)
				{					
					guiAreYouSure.enabled = false;
					guiExitCancelled.enabled = false;
					guiExitConfirmed.enabled = false;
					return;
				}		
				else						
				if(guiExit.HitTest(Input.mousePosition))
				{				
					guiAreYouSure.enabled = true;
					guiExitCancelled.enabled = true;
					guiExitConfirmed.enabled = true;
					return;
				}
				else
				// A tap inside the open dialog, off its buttons, reaches nothing beneath it.
				if(guiAreYouSure.HitTest(Input.mousePosition) && guiAreYouSure.enabled)
				{
					return;
				}
				else
				if(guiLeftArrow.HitTest(Input.mousePosition) && guiLeftArrow.enabled)
				{
					leftArrowDown = false;
					
					// Stepping left from the first mission wraps to the last index: with four
					// textures, 0 becomes 3.
					gSelectedMission -= 1;
					if(gSelectedMission < 0)
						gSelectedMission = guiMissionTextures.Length - 1;
					
					guiMission.texture = guiMissionTextures[gSelectedMission];
									
					return;
				}
				else
				if(guiRightArrow.HitTest(Input.mousePosition) && guiRightArrow.enabled)
				{
					rightArrowDown = false;
					
					// Stepping right past the last index wraps to 0: with four textures, 3 becomes
					// 0.
					gSelectedMission += 1;
					if(gSelectedMission >= guiMissionTextures.Length)
						gSelectedMission = 0;
	
					guiMission.texture = guiMissionTextures[gSelectedMission];
										
					return;
				}
				else
				if(guiCheckmark.HitTest(Input.mousePosition) && guiCheckmark.enabled)
				{			
					checkmarkDown = false;
					// Setting launchMission before loading stops later frames from handling input;
					// indices 0 to 3 load four scenes in that order.
					launchMission = true;
						if(0 == gSelectedMission)
									Application.LoadLevel("iDrone3");
						else
						if(1 == gSelectedMission)
									Application.LoadLevel("iDrone4");
						else
						if(2 == gSelectedMission)
									Application.LoadLevel("iDrone5");
						else
						if(3 == gSelectedMission)
									Application.LoadLevel("iDrone6");
					
					return;
				}
			}
			
			bool mousePress;
			
			// On iPhone a button shows pressed only while a finger is down on it; on other
			// platforms just having the pointer over it shows the pressed texture.
			if(globalsInstance.currentPlatform == "iPhone")
				mousePress = Input.GetMouseButton(0);
			else
				mousePress = true;
			
			
			if(guiCheckmark.enabled)
			{
				// Index 1 (pressed) when mousePress holds and the pointer is over the button,
				// otherwise index 0.
				guiCheckmark.texture = guiCheckmarkTextures[mousePress && guiCheckmark.HitTest(Input.mousePosition) ? 1 : 0];
			}
					
			if(guiRightArrow.enabled)
			{
				guiRightArrow.texture = guiRightArrowTextures[mousePress && guiRightArrow.HitTest(Input.mousePosition) ? 1 : 0];
			}

		
			if(guiLeftArrow.enabled)
			{
				guiLeftArrow.texture = guiLeftArrowTextures[mousePress && guiLeftArrow.HitTest(Input.mousePosition) ? 1 : 0];
			}
		}
	}

	// FixedUpdate is called at a fixed time step
	public void FixedUpdate () 
	{
						
	}

	public void Main () { }
}
