/*
 * Builds each scene of the game in code. Build picks a method by scene name, and each method makes
 * objects, attaches the game's scripts and fills in their fields, one object per component through
 * Add. Textures are new named objects from Tex, and screen pictures are GUITextures placed in
 * pixels by Gui. Every scene makes a Globals: the main menu leaves it as a live object, while the
 * other scenes mark it a prefab with World.MakePrefab and hand it to their script. Globals in turn
 * carries the preferences and music controller prefabs.
 */
using System;
using UnityEngine;

// What each scene of the game holds, as the editor laid it out: the objects, their components and
// the field values an inspector sets. Scenes are not files here; each is a short method. Textures
// and clips are blank named placeholders.
public static class Scenes
{
	/// <summary>
	/// This order is the drones' index. NewGlobals's per-drone arrays, the crosshairs, the drone
	/// select models and the award medals all follow it. For example, index 0 gives PredatorA 2
	/// missiles, and index 3 gives Hunter a forward force of 40.
	/// </summary>
	public static readonly string[] droneNames = { "PredatorA", "PredatorB", "Reaper", "Hunter" };

	/// <summary>
	/// Program sets this as World.sceneBuilder and calls it with the name of each scene the game
	/// loads.
	/// </summary>
	public static void Build(string name)
	{
		switch(name)
		{
			case "iDrone": MainMenu(); break;
			case "iDrone1": MissionSelect(); break;
			case "iDroneSelect": DroneSelect(); break;
			case "iDroneAwards": Awards(); break;
			// All five mission names build the same layout, so here they differ only in name.
			case "iDrone2": case "iDrone3": case "iDrone4": case "iDrone5": case "iDrone6": Play(); break;
			default:
				Console.WriteLine("there is no scene " + name);
				// Program's command loop checks World.quit, so an unknown scene name ends the run.
				World.quit = true;
				break;
		}
	}

	/// <summary>
	/// Each call makes a new object. Since Object's == compares references, two textures made with
	/// one name are still not equal.
	/// </summary>
	static Texture Tex(string name) { return new Texture { name = name }; }

	// A button's normal and pressed look.
	static Texture[] Looks(string name) { return new[] { Tex(name), Tex(name + "Pressed") }; }

	/// <summary>
	/// Names run from name0 to name(count-1); for example, Numbered("mission", 4) gives mission0 to
	/// mission3.
	/// </summary>
	static Texture[] Numbered(string name, int count)
	{
		Texture[] textures = new Texture[count];
		for(int i = 0; i < count; i++)
			textures[i] = Tex(name + i);
		return textures;
	}

	/// <summary>
	/// AddComponent hands the new object to World.Awaken at once, before the caller sets any of the
	/// component's fields.
	/// </summary>
	static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	// A picture at pixel x, y from the bottom left of the screen, w by h.
	static GUITexture Gui(string name, float x, float y, float w, float h)
	{
		GUITexture gui = Add<GUITexture>(name);
		// With a zero scale, the engine's GUITexture takes its size and place from pixelInset
		// alone, so the Rect below is in screen pixels.
		gui.transform.localScale = Vector3.zero;
		gui.pixelInset = new Rect(x, y, w, h);
		// The picture shows a texture named after its own object until a script swaps it, so Print
		// lists it as name: name.
		gui.texture = Tex(name);
		return gui;
	}

	// One that its screen places itself.
	static GUITexture Gui(string name) { return Gui(name, 0, 0, 0, 0); }

	/// <summary>
	/// Returns the same component it was given, so a prefab field can be filled in one expression.
	/// </summary>
	static T Prefab<T>(T part) where T : Component
	{
		World.MakePrefab(part.gameObject);
		return part;
	}

	/// <summary>
	/// As the edge boxes in Play show, position is the centre and scale the full size. The ground,
	/// centred at y -10 and 20 high, therefore has its top at y 0.
	/// </summary>
	static GameObject Box(string name, Vector3 position, Vector3 size)
	{
		Collider box = Add<Collider>(name);
		box.transform.position = position;
		box.transform.localScale = size;
		return box.gameObject;
	}

	static Globals NewGlobals()
	{
		Globals globals = Add<Globals>("Globals");
		globals.droneNames = droneNames;
		// The four int arrays are written out by hand, so a fifth drone name needs a fifth entry
		// in each. The crosshairs below are built from droneNames and follow it by themselves.
		globals.droneMissiles = new[] { 2, 4, 6, 4 };
		globals.droneMachineGunClips = new[] { 1, 2, 3, 2 };
		globals.droneMachineGunBulletsPerClip = new[] { 20, 30, 40, 30 };
		globals.droneForwardForce = new[] { 50, 60, 70, 40 };
		globals.droneCrosshair = Array.ConvertAll(droneNames, n => Tex(n + "Crosshair"));
		globals.preferencesControllerPrefab = Prefab(Add<PreferencesController>("Preferences"));
		MusicController music = Add<MusicController>("Music");
		// The AudioSource goes on the controller's own object, where Program reads it through
		// audio for the music line of its status.
		music.gameObject.AddComponent<AudioSource>();
		globals.musicControllerPrefab = Prefab(music);
		return globals;
	}

	/// <summary>
	/// Program's status line looks up the name Options with GameObject.Find, which sees active
	/// objects only.
	/// </summary>
	static void OptionsPanel()
	{
		Options options = Add<Options>("Options");
		options.soundTexture = Tex("sound");
		options.musicTexture = Tex("music");
		options.okTexture = Tex("ok");
		options.cancelTexture = Tex("cancel");
		options.targetBeaconTexture = Tex("targetBeacon");
		options.infiniteMissileTexture = Tex("infiniteMissile");
		options.customWindow = new GUISkin { name = "window" };
	}

	static void MainMenu()
	{
		// The main menu's Globals stays a live scene object, while every other scene marks its
		// Globals a prefab.
		NewGlobals();
		OptionsPanel();
		MainMenuControls menu = Add<MainMenuControls>("MainMenu");
		menu.levelMusic = new AudioClip { name = "menuMusic" };
		menu.horizontalOrientation = true;
		menu.iDronePlane = Gui("iDronePlane", 140, 250, 200, 60);
		menu.domainPlane = Gui("domainPlane", 140, 220, 200, 24);
		menu.newGamePlane = Gui("newGamePlane", 40, 150, 180, 48);
		menu.selectDronePlane = Gui("selectDronePlane", 260, 150, 180, 48);
		menu.targetPracticePlane = Gui("targetPracticePlane", 40, 90, 180, 48);
		menu.quitGamePlane = Gui("quitGamePlane", 260, 90, 180, 48);
		menu.guiAwards = Gui("guiAwards", 200, 40, 80, 40);
		menu.guiOptions = Gui("guiOptions", 16, 8, 32, 32);
		menu.guiVolume = Gui("guiVolume", 60, 8, 32, 32);
		menu.guiMusic = Gui("guiMusic", 104, 8, 32, 32);
		menu.guiHomeButton = Gui("guiHomeButton", 388, 8, 32, 32);
		// Print lists enabled pictures only, so the home button stays out of the status until a
		// script enables it.
		menu.guiHomeButton.enabled = false;
		menu.guiShowInfo = Gui("guiShowInfo", 432, 8, 32, 32);
		// The panels show over the menu while its buttons are hidden.
		menu.guiHideInfo = Gui("guiHideInfo", 40, 50, 400, 200);
		menu.creditsPlane = Gui("creditsPlane", 40, 50, 400, 200);
		// At 480 by 320 it covers the whole screen, the size these layouts assume. For example, a
		// click at 300 110 falls inside quitGamePlane's inset, which spans x 260 to 440 and y 90
		// to 138.
		menu.loadingPlane = Gui("loadingPlane", 0, 0, 480, 320);
		menu.newGameTextures = Looks("newGamePlane");
		menu.selectDroneTextures = Looks("selectDronePlane");
		menu.targetPracticeTextures = Looks("targetPracticePlane");
		menu.quitGameTextures = Looks("quitGamePlane");
		menu.guiVolumeMutedTextures = Looks("guiVolume");
		menu.guiMusicTextures = Looks("guiMusic");
		menu.controlsTextures = new[] { Tex("phoneControls"), Tex("desktopControls") };
		// The info panel starts on the first of the two controls pictures.
		menu.guiHideInfo.texture = menu.controlsTextures[0];
	}

	static void MissionSelect()
	{
		OptionsPanel();
		// Of the scenes built here, only mission select has a Register object.
		Add<Register>("Register");
		SelectMissionControls select = Add<SelectMissionControls>("SelectMission");
		select.globalsPrefab = Prefab(NewGlobals());
		select.levelMusic = new AudioClip { name = "missionMusic" };
		select.guiMissionBackground = Gui("guiMissionBackground", 0, 0, 480, 320);
		select.guiMissionBorder = Gui("guiMissionBorder", 172, 136, 136, 136);
		select.guiMission = Gui("guiMission", 176, 140, 128, 128);
		select.guiLeftArrow = Gui("guiLeftArrow", 88, 96, 64, 64);
		select.guiRightArrow = Gui("guiRightArrow", 328, 96, 64, 64);
		select.guiCheckmark = Gui("guiCheckmark", 208, 24, 64, 64);
		select.guiMutedVolume = Gui("guiMutedVolume", 60, 8, 32, 32);
		select.guiMusic = Gui("guiMusic", 104, 8, 32, 32);
		select.guiLeftArrowTextures = Looks("guiLeftArrow");
		select.guiRightArrowTextures = Looks("guiRightArrow");
		select.guiCheckmarkTextures = Looks("guiCheckmark");
		select.guiMissionTextures = Numbered("mission", 4);
		// The mission picture starts on mission0, the first of the four.
		select.guiMission.texture = select.guiMissionTextures[0];
		select.guiExit = Gui("guiExit");
		select.guiAreYouSure = Gui("guiAreYouSure");
		select.guiExitCancelled = Gui("guiExitCancelled");
		select.guiExitConfirmed = Gui("guiExitConfirmed");
		select.guiOptions = Gui("guiOptions");
	}

	static void DroneSelect()
	{
		OptionsPanel();
		SelectDroneControls select = Add<SelectDroneControls>("SelectDrone");
		select.globalsPrefab = Prefab(NewGlobals());
		// This reads back the music prefab that NewGlobals just made, so the screen and its
		// Globals hold the same one.
		select.musicControllerPrefab = select.globalsPrefab.musicControllerPrefab;
		select.levelMusic = new AudioClip { name = "selectMusic" };
		// One DroneRotate object per drone, in droneNames order and all active when built; Print
		// names each one still active.
		select.droneModels = Array.ConvertAll(droneNames, n => Add<DroneRotate>(n).gameObject);
		select.guiLeftArrow = Gui("guiLeftArrow");
		select.guiRightArrow = Gui("guiRightArrow");
		select.guiCheckmark = Gui("guiCheckmark");
		select.guiSpeed1 = Gui("guiSpeed1");
		select.guiSpeed2 = Gui("guiSpeed2");
		select.guiSpeed3 = Gui("guiSpeed3");
		select.guiMissileElement = Gui("guiMissileElement");
		select.guiMachineGunElement = Gui("guiMachineGunElement");
		select.guiCrosshairElement = Gui("guiCrosshairElement");
		select.guiMutedVolume = Gui("guiMutedVolume", 60, 8, 32, 32);
		select.guiMusic = Gui("guiMusic", 104, 8, 32, 32);
		select.guiExit = Gui("guiExit");
		select.guiAreYouSure = Gui("guiAreYouSure");
		select.guiExitCancelled = Gui("guiExitCancelled");
		select.guiExitConfirmed = Gui("guiExitConfirmed");
		select.guiOptions = Gui("guiOptions");
		select.guiLeftArrowTextures = Looks("guiLeftArrow");
		select.guiRightArrowTextures = Looks("guiRightArrow");
		select.guiCheckmarkTextures = Looks("guiCheckmark");
		// One for every count that Globals gives, its built-in 4 among them.
		select.guiMissileTextures = Numbered("missiles", 7);
		// clips0 to clips4 cover the clip counts of 1 to 3 that Globals gives.
		select.guiMachineGunTextures = Numbered("clips", 5);
	}

	static GameObject Medal(string name)
	{
		GameObject medal = new GameObject(name);
		// The face sits on a child, not on the medal itself, so Program's PrintMedal finds it
		// through GetComponentsInChildren with inactive objects included.
		Add<MeshRenderer>(name + "Face").transform.parent = medal.transform;
		return medal;
	}

	static void Awards()
	{
		OptionsPanel();
		ViewAwardsControls awards = Add<ViewAwardsControls>("Awards");
		awards.globalsPrefab = Prefab(NewGlobals());
		awards.musicControllerPrefab = awards.globalsPrefab.musicControllerPrefab;
		awards.levelMusic = new AudioClip { name = "awardsMusic" };
		awards.awardMedals = Array.ConvertAll(droneNames, Medal);
		awards.finalMedal = Medal("finalMedal");
		// The final medal and its face start inactive, and Print skips a medal while its own
		// object is inactive.
		awards.finalMedal.SetActiveRecursively(false);
		// Each pair holds the unearned look at index 0 and the earned look at index 1.
		awards.medal1Textures = new[] { Tex("medal1Unearned"), Tex("medal1Earned") };
		awards.medal2Textures = new[] { Tex("medal2Unearned"), Tex("medal2Earned") };
		awards.medal3Textures = new[] { Tex("medal3Unearned"), Tex("medal3Earned") };
		awards.medal4Textures = new[] { Tex("medal4Unearned"), Tex("medal4Earned") };
		awards.guiExit = Gui("guiExit");
		awards.guiAreYouSure = Gui("guiAreYouSure");
		awards.guiExitCancelled = Gui("guiExitCancelled");
		awards.guiExitConfirmed = Gui("guiExitConfirmed");
		awards.guiOptions = Gui("guiOptions");
	}

	// Target practice and the missions.
	static void Play()
	{
		// The drone object is always named PredatorB here. Pitched 30 degrees about x, its forward
		// works out to (0, -0.5, 0.87), so a line from y 100 along it reaches y 0, the ground's
		// top, about 173 ahead in z.
		GameObject drone = Box("PredatorB", new Vector3(0, 100, 0), Vector3.one);
		// Pitched so that its laser meets the ground ahead.
		drone.transform.rotation = Quaternion.Euler(30, 0, 0);
		drone.AddComponent<Rigidbody>();
		drone.AddComponent<ConstrainMotion>();

		GameObject missile = Box("missile", Vector3.zero, new Vector3(0.5f, 0.5f, 2));
		missile.AddComponent<AudioSource>();
		MissileTrajectory trajectory = missile.AddComponent<MissileTrajectory>();
		trajectory.explosion = new GameObject("explosion");
		World.MakePrefab(trajectory.explosion);
		trajectory.explode = Add<AudioSource>("explode").gameObject;
		Add<ParticleEmitter>("trail").transform.parent = missile.transform;
		// The missile is marked a prefab only after its trail has been parented under it; the
		// launcher below holds this prefab.
		World.MakePrefab(missile);
		drone.AddComponent<MissileLauncher>().missile = missile;

		LightScript laser = drone.AddComponent<LightScript>();
		laser.plane = new GameObject("targetMarker").transform;
		laser.minimapPlane = new GameObject("minimapPlane").transform;
		// The minimap plane and the enemy's marker both sit at y 300.
		laser.minimapPlane.position = new Vector3(0, 300, 0);
		laser.globalsPrefab = Prefab(NewGlobals());

		Box("ground", new Vector3(0, -10, 0), new Vector3(20000, 20, 20000));
		Add<SmoothOrbit>("Main Camera").target = drone.transform;
		waterMover water = Add<waterMover>("water");
		water.gameObject.AddComponent<Renderer>();
		// The water's conveyor belt is the water object itself, which also carries the Renderer
		// added above.
		water.conveyorBelt = water.gameObject;

		// The level's edges: x below -3500 and y above 390.
		GameObject right = Box("boundaryRight", new Vector3(-4000, 0, 0), new Vector3(1000, 4000, 20000));
		right.collider.isTrigger = true;
		BoundaryRight fogRight = right.AddComponent<BoundaryRight>();
		fogRight.fog1 = Gui("fogRight1");
		fogRight.fog2 = Gui("fogRight2");
		fogRight.fog3 = Gui("fogRight3");
		GameObject top = Box("boundaryTop", new Vector3(0, 790, 0), new Vector3(20000, 800, 20000));
		top.collider.isTrigger = true;
		BoundaryTop fogTop = top.AddComponent<BoundaryTop>();
		fogTop.fog1 = Gui("fogTop1");
		fogTop.fog2 = Gui("fogTop2");
		fogTop.fog3 = Gui("fogTop3");

		// The wall stands between the first two targets and between the first two ammo dumps.
		Box("wall", new Vector3(0, 5, 1000), new Vector3(2, 20, 2));
		// The wall, centred at x 0 and z 1000 and 20 high about y 5, spans y -5 to 15. It
		// therefore covers the height of 5 at which these targets and the ammo dumps stand.
		foreach(Vector3 p in new[] { new Vector3(100, 5, 1000), new Vector3(-100, 5, 1000), new Vector3(0, 5, 1300), new Vector3(300, 5, 1200) })
			Add<AutoTarget>("target").transform.position = p;
		foreach(Vector3 p in new[] { new Vector3(0, 5, 900), new Vector3(0, 5, 1100), new Vector3(-300, 5, 1200) })
			Add<AutoAmmoDump>("ammoDump").transform.position = p;
		// The last waypoint lies far from the others.
		foreach(Vector3 p in new[] { new Vector3(500, 0, 0), new Vector3(500, 0, 300), new Vector3(800, 0, 500), new Vector3(5000, 0, 5000) })
			Add<AutoTruckWayPoint>("truckWaypoint").transform.position = p;

		EnemyController enemy = Add<EnemyController>("enemy");
		enemy.miniMapItem = new GameObject("enemyMarker").transform;
		enemy.miniMapItem.position = new Vector3(0, 300, 0);
		enemy.gameObject.AddComponent<AIAnimation>();
		Animation animation = enemy.gameObject.AddComponent<Animation>();
		// Each of the four clips is stored under its own name.
		foreach(string clip in new[] { "idle", "walk", "run", "shoot" })
			animation.AddClip(new AnimationClip { name = clip }, clip);
	}
}
