/*
 * An awards screen that shows one entry of awardMedals, chosen by the selected drone's name, and
 * draws each medal lit or dimmed by whether the preferences mark it earned. Awake lays out a
 * hidden exit-confirmation dialog and the options and exit corner buttons in screen pixels. Start
 * takes or creates the shared Globals, creates a music controller from its own prefab if none is
 * available, and starts the music. It then picks and activates one entry, dresses the medal meshes
 * and, when all four medals are earned, shifts the entries and reveals finalMedal. Update only
 * opens options or drives the exit dialog on mouse release.
 */
using UnityEngine;


[System.Serializable]
public class ViewAwardsControls : MonoBehaviour
{	
	/// <summary>
	/// Instantiated in Start only when no shared Globals instance exists.
	/// </summary>
	public Globals globalsPrefab;
	private Globals globalsInstance;
	
	//Our music
	public AudioClip levelMusic;
			
	public GUITexture guiLeftArrow;
	public GUITexture guiRightArrow;
	public GUITexture guiExitArrow;
	public Texture[] guiLeftArrowTextures;
	public Texture[] guiRightArrowTextures;
	public Texture[] guiExitArrowTextures;
	public GUITexture guiExit;
	public GUITexture guiAreYouSure;
	public GUITexture guiExitCancelled;
	public GUITexture guiExitConfirmed;
	public GUITexture guiOptions;
	
	/// <summary>
	/// Instantiated in Start when the Globals provide no music controller.
	/// </summary>
	public MusicController musicControllerPrefab;	

	
	//Environment
	private GameObject gameOptionsScript;

	//Control State

	public int		selectedDroneIndex;
	/// <summary>
	/// Entries are matched by name against PreferencesController.selectedDrone, and only the match
	/// is shown; entry i also takes the textures of medal i+1. The final-medal step reads entries 0
	/// to 3 directly, so there must be at least four.
	/// </summary>
	public GameObject[] awardMedals;
	public GameObject finalMedal;
	/// <summary>
	/// Each medal array holds the unearned texture at index 0 and the earned one at index 1, so
	/// each needs two entries.
	/// </summary>
	public Texture[] medal1Textures;
	public Texture[] medal2Textures;
	public Texture[] medal3Textures;
	public Texture[] medal4Textures;
	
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
	int max_drone_missiles = 1;
	int max_drone_clips = 1;
	int forward_force = 0;
	
	//Globals
	private PreferencesController preferencesControllerInstance;
	private MusicController musicControllerInstance;
	
	public bool horizontalOrientation = true;

	/// <summary>
	/// Zeroed position and scale let each pixelInset place its element in screen pixels; on a
	/// 1024x768 screen the dialog covers x 384 to 640 and y 304 to 464, with the 48-pixel cancel
	/// and confirm buttons inside it at x 392 and x 584, drawn above it by their larger z.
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
		guiExitCancelled.transform.position = new Vector3(0, 0, 3);
		guiExitCancelled.transform.localScale = Vector3.zero;
		guiExitCancelled.pixelInset = new Rect(Screen.width/2 - 120, Screen.height/2 - 72, 48,48);
		guiExitConfirmed.transform.position = new Vector3(0, 0, 3);
		guiExitConfirmed.transform.localScale = Vector3.zero;
		guiExitConfirmed.pixelInset = new Rect(Screen.width/2 + 72, Screen.height/2 - 72, 48,48);		
		// Find returns only active objects, so the Options object must be active in the scene at
		// this point; its active flag then stands for the options screen being open.
		gameOptionsScript = GameObject.Find("Options");
		gameOptionsScript.active = false;
		
		guiExit.transform.position = Vector3.zero;
		guiExit.transform.localScale = Vector3.zero;
		guiExit.pixelInset = new Rect((Screen.width - 48),8,32,32);
				
		guiOptions.transform.position = Vector3.zero;
		guiOptions.transform.localScale = Vector3.zero;
		guiOptions.pixelInset = new Rect(16,8,32,32);
		
		// Both corner buttons start enabled, while the dialog and its two buttons stay hidden
		// until the exit button is tapped.
		guiOptions.enabled = true;
		guiExit.enabled = true;
	}

	public void Start () 
	{
		// Reuse the existing Globals or create one from the prefab before reading its controllers.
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
				
		// A missing music controller is created from its own prefab before the music is set up.
		if( null == musicControllerInstance)
			musicControllerInstance = (MusicController) Instantiate( musicControllerPrefab );
			
		
		// Effects volume sets the global listener volume; music plays only when its volume
		// preference is above zero.
		AudioListener.volume = PreferencesController.effectsVolume;
		
		if(musicControllerInstance)
        {
			musicControllerInstance.setClip( levelMusic );
			if(PreferencesController.musicVolume > 0)
				musicControllerInstance.Play();	
			
		}
		
		
		
		//Set the drone and medal accordingly
		
		selectedDroneIndex = 0;
		// count always equals i here; if no entry's name matches the selected drone,
		// selectedDroneIndex stays 0 and the first entry is shown.
		int count = 0;
		
		for(int i = 0; i < awardMedals.Length; ++i )
		{
			if(awardMedals[i].name == PreferencesController.selectedDrone)
			{
				selectedDroneIndex =  count;
				break;
			}
			++count;
		}
		
		//Display the medals we have
		
		count = 0;
		// Only the entry at selectedDroneIndex stays active. count is incremented before the medal
		// tests, so entry 0 is medal 1, entry 1 medal 2 and so on, and entries past the fourth get
		// no medal textures.
		for(int i = 0; i < awardMedals.Length; ++i )
		{
			if(count == selectedDroneIndex)
				awardMedals[i].active = true;
			else
				awardMedals[i].active = false;
			
			++count;
			
			if(1 == count)
			{
				// Passing true includes inactive children, so entries just deactivated above still
				// get their textures.
				Component[] meshList = awardMedals[i].GetComponentsInChildren( typeof(MeshRenderer), true );
			
				foreach ( MeshRenderer mesh in meshList )
				{
					
						// An earned medal shows texture 1 at full opacity; an unearned one shows
						// texture 0 at half alpha, so with haveMedal1 false every mesh of entry 0
						// is drawn at alpha 0.5.
						if(PreferencesController.haveMedal1)
						{
							mesh.material.mainTexture = medal1Textures[ 1 ];
							Color lColor = mesh.material.color;
							lColor.a = 1.0f;
							mesh.material.color = lColor;
						}
						else
						{
							mesh.material.mainTexture = medal1Textures[ 0 ];
							Color lColor = mesh.material.color;
							lColor.a = 0.5f;
							mesh.material.color = lColor;
						}
				}
					
			}
			else
			if(2 == count)
			{
				Component[] meshList = awardMedals[i].GetComponentsInChildren( typeof(MeshRenderer), true );
			
				foreach ( MeshRenderer mesh in meshList )
				{
					
						if(PreferencesController.haveMedal2)
						{
							mesh.material.mainTexture = medal2Textures[ 1 ];
							Color lColor = mesh.material.color;
							lColor.a = 1.0f;
							mesh.material.color = lColor;
						}
						else
						{
							mesh.material.mainTexture = medal2Textures[ 0 ];
							Color lColor = mesh.material.color;
							lColor.a = 0.5f;
							mesh.material.color = lColor;
						}
				}
				
			}
			else
			if(3 == count)
			{
				Component[] meshList = awardMedals[i].GetComponentsInChildren( typeof(MeshRenderer), true );
			
				foreach ( MeshRenderer mesh in meshList )
				{
					
						if(PreferencesController.haveMedal3)
						{
							mesh.material.mainTexture = medal3Textures[ 1 ];	
							Color lColor = mesh.material.color;
							lColor.a = 1.0f;
							mesh.material.color = lColor;
						}
						else
						{
							mesh.material.mainTexture = medal3Textures[ 0 ];	
							Color lColor = mesh.material.color;
							lColor.a = 0.5f;
							mesh.material.color = lColor;				
						}	
				}

			}
			else
			if(4 == count)
			{
				Component[] meshList = awardMedals[i].GetComponentsInChildren( typeof(MeshRenderer), true );
			
				foreach ( MeshRenderer mesh in meshList )
				{
					
						if(PreferencesController.haveMedal4)
						{
							mesh.material.mainTexture = medal4Textures[ 1 ];
							Color lColor = mesh.material.color;
							lColor.a = 1.0f;
							mesh.material.color = lColor;
						}
						else
						{
							mesh.material.mainTexture = medal4Textures[ 0 ];
							Color lColor = mesh.material.color;
							lColor.a = 0.5f;
							mesh.material.color = lColor;
						}
				}
			}
		}
		
		//Check for final medal
		if(		PreferencesController.haveMedal1 
			&&	PreferencesController.haveMedal2 
		    &&	PreferencesController.haveMedal3
		    &&	PreferencesController.haveMedal4)
		{
			// With all four medals earned, entries 0 and 2 move one unit right and entries 1 and 3
			// one unit left in world x, then finalMedal and all its children are activated.
			Vector3 medalPosition = awardMedals[0].transform.position;
			medalPosition.x += 1;
			awardMedals[0].transform.position = medalPosition;
			medalPosition = awardMedals[1].transform.position;
			medalPosition.x -= 1;
			awardMedals[1].transform.position = medalPosition;
			medalPosition = awardMedals[2].transform.position;
			medalPosition.x += 1;
			awardMedals[2].transform.position = medalPosition;
			medalPosition = awardMedals[3].transform.position;
			medalPosition.x -= 1;
			awardMedals[3].transform.position = medalPosition;
			finalMedal.SetActiveRecursively(true);
		}
		
		launchMission = false;
		
	}
	
	
	// Update is called once per frame
	public void Update () 
	{		
		//Do not process any input while the options screen is up
		if(gameOptionsScript.active)
			return;
			
		if(launchMission)
			return;
					
		// Input fires on mouse release; the else-if chain runs at most one action per release, in
		// the order options, confirm, cancel, exit.
		if( Input.GetMouseButtonUp(0) )
		{			
		
			if(guiOptions.HitTest(Input.mousePosition) && guiOptions.enabled)
			{
				// From the next frame the early return above blocks all input until the Options
				// object goes inactive again.
				gameOptionsScript.active = true;
			
			}
			else
			if(guiExitConfirmed.HitTest(Input.mousePosition) && guiExitConfirmed.enabled)
			{
				// Preferences are synchronized before the scene change away from this screen.
				preferencesControllerInstance.Synchronize();	
				Application.LoadLevel("iDrone");		
			}
			else
			if(guiExitCancelled.HitTest(Input.mousePosition) && guiExitCancelled.enabled)
			{					
				guiAreYouSure.enabled = false;
				guiExitCancelled.enabled = false;
				guiExitConfirmed.enabled = false;
				
			}		
			else						
			if(guiExit.HitTest(Input.mousePosition) && guiExit.enabled)
			{				
				// Tapping exit shows the dialog with its cancel and confirm buttons; cancel hides
				// all three again.
				guiAreYouSure.enabled = true;
				guiExitCancelled.enabled = true;
				guiExitConfirmed.enabled = true;
				
			}
		}		
	}

	public void Main () { }
}
