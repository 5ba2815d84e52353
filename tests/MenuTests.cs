/*
 * Drives the menu scenes through the shared test world by loading a scene, tapping screen points
 * and stepping frames. It then checks which GUI textures are enabled, which scene is loaded, what
 * was written to the prefs file and how the music and listener volumes stand. Most taps go through
 * WorldTest's Tap, which is a press frame followed by a release frame. Models and Stats read back
 * what the drone select screen shows. ExitDialogAndOptions replays the exit dialog and options
 * walk that the drone, mission and awards screens share, and it always ends back on iDrone.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : WorldTest
{
	[Fact]
	public void MainMenuOnThePhoneWaitsASecondThenOpensItsPanels()
	{
		// Loads with LoadLevel and a short run instead of Load, so the checks below fall inside
		// the menu's first second.
		Application.LoadLevel("iDrone");
		World.Run(0.1f);
		Assert.True(Music().audio.isPlaying);
		Assert.Equal(1, Music().GetVolume());
		// A tap this early must not start a game, so the scene is still iDrone a second later.
		Tap(130, 170);  // new game, within the first second
		World.Run(1);
		Assert.Equal("iDrone", World.scene);

		// After that second the info button enables only guiHideInfo, which on the phone uses the
		// phoneControls texture.
		Tap(450, 20);  // show info
		Assert.Equal(new[] { "guiHideInfo" }, Shown());
		Assert.Equal("phoneControls", Gui("guiHideInfo").texture.name);
		// Closing info hides guiHideInfo and brings the new game panel back.
		Tap(240, 150);  // hide info
		Assert.Contains("newGamePlane", Shown());
		Assert.DoesNotContain("guiHideInfo", Shown());

		// A 1.1 second run comes before the next menu tap here and again after OK below.
		World.Run(1.1f);
		Tap(30, 20);  // options
		Assert.True(GameObject.Find("Options"));
		// While options is open, the new game spot beside its controls must not load anything.
		Tap(60, 190);  // new game, beside the panel's controls
		Assert.Equal("iDrone", World.scene);
		Tap(420, 50);  // its OK
		World.Run(1.1f);

		// While held, a button shows its pressed look.
		World.Press(350, 100);
		// One frame with the press held switches quitGamePlane to its pressed texture, and the
		// release that follows acts as quit.
		World.Frame();
		Assert.Equal("quitGamePlanePressed", Gui("quitGamePlane").texture.name);
		World.Release();
		World.Frame();
		// Quit shows the credits; the phone has no home button.
		Assert.Equal(new[] { "creditsPlane" }, Shown());
		// Neither tap does anything on the phone: the scene stays iDrone and World.quit stays
		// false.
		Tap(130, 170);  // the hidden new game button
		Tap(400, 20);  // the hidden home button
		Assert.Equal("iDrone", World.scene);
		Assert.False(World.quit);
	}

	/// <summary>
	/// Each row pairs a main menu button with the scene it loads. The tap must also enable the
	/// loading picture and write selectedDrone to the prefs file as a tab-separated entry.
	/// </summary>
	[Theory]
	[InlineData(130, 170, "iDrone1")]
	[InlineData(350, 170, "iDroneSelect")]
	[InlineData(130, 110, "iDrone2")]
	[InlineData(240, 60, "iDroneAwards")]
	public void MainMenuButtonsSaveShowLoadingAndLoadTheirScene(float x, float y, string scene)
	{
		Load("iDrone");
		PreferencesController.selectedDrone = "Reaper";
		// Held from before the tap, so its enabled flag can still be read once the new scene has
		// loaded.
		GUITexture loading = Gui("loadingPlane");
		Tap(x, y);
		Assert.Equal(scene, World.scene);
		Assert.True(loading.enabled);
		Assert.Contains("selectedDrone\tReaper", File.ReadAllText(prefs));
	}

	[Theory]
	[InlineData(RuntimePlatform.WindowsPlayer, "Windows")]
	[InlineData(RuntimePlatform.OSXEditor, "MacOSX")]
	public void OnADesktopTheMenuFollowsTheMouseAndHomeQuits(RuntimePlatform platform, string name)
	{
		// A saved musicVolume of 0 means the music must not be playing after start.
		NewWorld("musicVolume 0");
		Application.platform = platform;
		Application.LoadLevel("iDrone");
		World.Run(0.1f);
		Assert.Equal(name, Globals.theControllerInstance.currentPlatform);
		Assert.False(Music().audio.isPlaying);
		Assert.Equal("desktopControls", Gui("guiHideInfo").texture.name);
		// A second later new game still shows its pressed texture and quit its plain one.
		Tap(130, 170);  // within the first second: the mouse only rests on new game
		World.Run(1);
		Assert.Equal("newGamePlanePressed", Gui("newGamePlane").texture.name);
		Assert.Equal("quitGamePlane", Gui("quitGamePlane").texture.name);

		// On a desktop, quit shows the credits with the home button, and tapping home sets
		// World.quit.
		Tap(350, 100);  // quit
		Assert.Contains("guiHomeButton", Shown());
		Assert.Contains("creditsPlane", Shown());
		Tap(400, 20);
		Assert.True(World.quit);
	}

	[Fact]
	public void OptionsSetVolumesAsTheyMoveAndKeepTheChoicesOnOk()
	{
		Load("iDrone");
		Tap(30, 20);
		GameObject panel = GameObject.Find("Options");
		// Opening options sets Time.timeScale to 0, so the frame below must leave Time.time
		// unchanged.
		Assert.Equal(0, Time.timeScale);
		float time = Time.time;
		World.Press(274, 230);  // the middle of the effects slider
		World.Frame();
		Assert.Equal(time, Time.time);
		Assert.Equal(0.5f, AudioListener.volume, 3);
		// The music slider runs from x 124, which gives 0 and stops playback, toward 424.
		World.Press(124, 180);  // the left end of the music slider
		World.Frame();
		Assert.Equal(0, Music().GetVolume());
		Assert.False(Music().audio.isPlaying);
		// x 199 is (199 - 124) / 300 = 0.25 along, and music plays again.
		World.Press(199, 180);
		World.Frame();
		World.Release();
		World.Frame();
		Assert.Equal(0.25f, Music().GetVolume(), 3);
		Assert.True(Music().audio.isPlaying);
		Tap(80, 120);  // target beacons off
		Tap(230, 120);  // unlimited weapons on
		Tap(380, 120);  // target laser on
		Tap(420, 50);  // OK
		Assert.False(panel.active);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0.5f, PreferencesController.effectsVolume, 3);

		// NewWorld without text keeps the prefs file, so the second Load reads back what OK saved.
		NewWorld();
		Load("iDrone");
		Assert.Equal(0.5f, PreferencesController.effectsVolume, 3);
		Assert.Equal(0.25f, PreferencesController.musicVolume, 3);
		Assert.Equal(0.25f, Music().GetVolume(), 3);
		Assert.False(PreferencesController.showTargetBeacon);
		Assert.True(PreferencesController.infiniteMissiles && PreferencesController.showTargetLight);

		// Cancel puts both volumes back.
		Tap(30, 20);
		// 423 is just inside each slider's right end, since (423 - 124) / 300 ≈ 0.997, which
		// rounds to 1 at two places.
		World.Press(424 - 1, 230);
		World.Frame();
		World.Press(424 - 1, 180);
		World.Frame();
		Assert.Equal(1, AudioListener.volume, 2);
		// Cancel at 360,50 restores 0.5 and 0.25 and closes the panel.
		Tap(360, 50);
		Assert.Equal(0.5f, AudioListener.volume, 3);
		Assert.Equal(0.25f, Music().GetVolume(), 3);
		Assert.False(GameObject.Find("Options"));
	}

	static string[] Models()
	{
		// The names of the DroneRotate objects, which tell which drone model the select screen
		// shows.
		return Object.FindObjectsOfType(typeof(DroneRotate)).Select(d => d.name).ToArray();
	}

	static string[] Stats()
	{
		// The missile, machine gun and crosshair texture names, followed by every enabled guiSpeed
		// picture, so the speed shows as a count of bars.
		return new[] { "guiMissileElement", "guiMachineGunElement", "guiCrosshairElement" }.Select(n => Gui(n).texture.name).Concat(Shown().Where(n => n.StartsWith("guiSpeed"))).ToArray();
	}

	[Fact]
	public void DroneSelectShowsTheSavedDroneAndCyclesBothWays()
	{
		// Right goes Reaper, Hunter, PredatorA. Left twice then returns to Reaper, and a third
		// left gives PredatorB, whose stats are checked.
		NewWorld("selectedDrone Reaper");
		Load("iDroneSelect");
		Assert.Equal(new[] { "Reaper" }, Models());
		Assert.Equal(new[] { "missiles6", "clips3", "ReaperCrosshair", "guiSpeed1", "guiSpeed2", "guiSpeed3" }, Stats());
		Tap(360, 120);  // right
		Assert.Equal(new[] { "Hunter" }, Models());
		Assert.Equal(new[] { "missiles4", "clips2", "HunterCrosshair", "guiSpeed1" }, Stats());
		Tap(360, 120);
		Assert.Equal(new[] { "PredatorA" }, Models());
		Tap(120, 120);  // left
		Tap(120, 120);
		Assert.Equal(new[] { "Reaper" }, Models());
		Tap(120, 120);
		Assert.Equal(new[] { "missiles4", "clips2", "PredatorBCrosshair", "guiSpeed1", "guiSpeed2" }, Stats());

		// The checkmark returns to iDrone and saves PredatorB, which the next world's select
		// screen opens on.
		Tap(240, 90);  // checkmark
		Assert.Equal("iDrone", World.scene);
		NewWorld();
		Load("iDroneSelect");
		Assert.Equal(new[] { "PredatorB" }, Models());

		// An unknown saved name falls back to PredatorA.
		NewWorld("selectedDrone Nobody");
		Load("iDroneSelect");
		Assert.Equal(new[] { "PredatorA" }, Models());
	}

	// The exit dialog and the options button, as the drone, mission and awards screens share them.
	static void ExitDialogAndOptions()
	{
		string scene = World.scene;
		Tap(460, 20);  // exit
		Assert.Contains("guiAreYouSure", Shown());
		// The open dialog takes this tap, so the scene must not change.
		Tap(140, 110);  // cancel, over the left arrow
		Assert.DoesNotContain("guiAreYouSure", Shown());
		Assert.Equal(scene, World.scene);
		Tap(30, 20);
		Assert.True(GameObject.Find("Options"));
		Tap(420, 50);
		// Reopens the dialog; the confirm spot then loads iDrone.
		Tap(460, 20);
		Tap(330, 100);  // confirm, over the right arrow
		Assert.Equal("iDrone", World.scene);
	}

	[Fact]
	public void LeavingDroneSelectByTheExitDialogKeepsTheSavedDrone()
	{
		// Hunter is shown but never saved, so leaving by the dialog keeps Reaper.
		NewWorld("selectedDrone Reaper");
		Load("iDroneSelect");
		Tap(360, 120);
		ExitDialogAndOptions();
		Assert.Equal("Reaper", PreferencesController.selectedDrone);
	}

	[Fact]
	public void UnregisteredMissionSelectTakesNoTaps()
	{
		// Unregistered, the mission screen hides its arrows and checkmark, and neither the exit
		// nor the launch spot responds.
		Load("iDrone1");
		Assert.DoesNotContain("guiLeftArrow", Shown());
		Assert.DoesNotContain("guiCheckmark", Shown());
		Tap(460, 20);
		Tap(240, 50);
		Assert.DoesNotContain("guiAreYouSure", Shown());
		Assert.Equal("iDrone1", World.scene);
	}

	[Theory]
	[InlineData(0, "iDrone3")]
	[InlineData(1, "iDrone4")]
	[InlineData(2, "iDrone5")]
	[InlineData(3, "iDrone6")]
	public void RegisteredMissionSelectCyclesAndLaunchesTheMissionShown(int mission, string scene)
	{
		// Left from mission0 wraps to mission3, so mission + 1 right taps wrap through mission0 up
		// to the wanted one. For example, 2 takes three taps: 0, 1, 2. Launch then loads iDrone3
		// plus that index.
		Register.isRegistered = true;
		Load("iDrone1");
		Tap(120, 120);  // left wraps to the last mission
		Assert.Equal("mission3", Gui("guiMission").texture.name);
		for(int i = 0; i <= mission; i++)
			Tap(360, 120);
		Assert.Equal("mission" + mission, Gui("guiMission").texture.name);
		Tap(240, 50);
		Assert.Equal(scene, World.scene);
	}

	[Fact]
	public void RegisteredMissionSelectDialogWinsOnlyWhileOpen()
	{
		Register.isRegistered = true;
		Load("iDrone1");
		// With the dialog closed, the right arrow takes the tap and moves mission0 to mission1.
		Tap(340, 100);  // the right arrow, where the hidden confirm button lies
		Assert.Equal("mission1", Gui("guiMission").texture.name);
		ExitDialogAndOptions();
	}

	static Material Face(GameObject medal)
	{
		// The first MeshRenderer under the medal, inactive ones included, whose material carries
		// the medal texture and alpha.
		return ((MeshRenderer)medal.GetComponentsInChildren(typeof(MeshRenderer), true)[0]).material;
	}

	[Fact]
	public void AwardsShowTheSavedDronesMedalAndDimTheUnearned()
	{
		// For Reaper only the third medal object is active. Earned medals show full alpha and
		// unearned ones half.
		NewWorld("selectedDrone Reaper;haveMedal1 1");
		Load("iDroneAwards");
		ViewAwardsControls awards = Find<ViewAwardsControls>();
		Assert.Equal(new[] { false, false, true, false }, awards.awardMedals.Select(m => m.active));
		Assert.Equal("medal1Earned", Face(awards.awardMedals[0]).mainTexture.name);
		Assert.Equal(1, Face(awards.awardMedals[0]).color.a);
		Assert.Equal("medal3Unearned", Face(awards.awardMedals[2]).mainTexture.name);
		Assert.Equal(0.5f, Face(awards.awardMedals[2]).color.a);
		Assert.False(awards.finalMedal.active);
		ExitDialogAndOptions();
	}

	[Fact]
	public void AllFourMedalsMoveAsideForTheFinalMedal()
	{
		NewWorld("haveMedal1 1;haveMedal2 1;haveMedal3 1;haveMedal4 1");
		Load("iDroneAwards");
		ViewAwardsControls awards = Find<ViewAwardsControls>();
		// With all four earned, the medals sit alternately at x 1 and -1, and the final medal is
		// active with a renderer.
		Assert.Equal(new float[] { 1, -1, 1, -1 }, awards.awardMedals.Select(m => m.transform.position.x));
		Assert.Equal("medal4Earned", Face(awards.awardMedals[3]).mainTexture.name);
		Assert.True(awards.finalMedal.active && awards.finalMedal.transform.GetComponentInChildren(typeof(MeshRenderer)));
	}

	[Fact]
	public void LauncherStartsAGameBottomLeftAndQuitsBottomRight()
	{
		// Alone in an empty world, the launcher ignores 100,300, quits at 470,10 without loading,
		// and loads iDrone1 at 10,10, counting y up from the bottom.
		World.Build(() => new GameObject("Launcher").AddComponent<MainMenuLauncher>());
		Tap(100, 300);
		Tap(470, 10);
		Assert.True(World.quit);
		Assert.Null(World.scene);
		Tap(10, 10);
		Assert.Equal("iDrone1", World.scene);
	}
}
