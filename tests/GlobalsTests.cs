using System.IO;
using UnityEngine;
using Xunit;

public class GlobalsTests : WorldTest
{
	[Fact]
	public void GlobalsLooksUpEachDroneAndSharesOneSetOfControllers()
	{
		// No instance yet: the built-in values.
		Assert.Equal(4, Globals.getMissiles("Reaper"));
		Assert.Equal(50, Globals.getForwardForce("Reaper"));
		Assert.Null(Globals.getLaserTexture("Reaper"));

		Load("iDrone");
		// Reaper is index 2 in droneNames, so these are the third entries of NewGlobals' arrays.
		Assert.Equal(6, Globals.getMissiles("Reaper"));
		Assert.Equal(3, Globals.getClips("Reaper"));
		Assert.Equal(40, Globals.getBulletsPerClip("Reaper"));
		Assert.Equal(70, Globals.getForwardForce("Reaper"));
		Assert.Equal("ReaperCrosshair", Globals.getLaserTexture("Reaper").name);
		// An unknown name gets the first drone's.
		Assert.Equal(2, Globals.getMissiles("Nobody"));
		Assert.Equal("PredatorACrosshair", Globals.getLaserTexture("Nobody").name);
		Assert.Equal("iPhone", Globals.theControllerInstance.currentPlatform);

		Globals first = Globals.theControllerInstance;
		Assert.Same(PreferencesController.theControllerInstance, first.preferencesControllerInstance);
		Assert.Same(MusicController.theControllerInstance, first.musicControllerInstance);

		// Back on the main menu a new Globals replaces the first and reuses the live controllers.
		Load("iDrone");
		// A destroyed object converts to false, as a missing one would.
		Assert.False(first.gameObject);
		Assert.Same(first.preferencesControllerInstance, Globals.theControllerInstance.preferencesControllerInstance);
		Assert.Same(first.musicControllerInstance, Globals.theControllerInstance.musicControllerInstance);
		// Two loads of the main menu still leave one of each.
		Assert.Single(Object.FindObjectsOfType(typeof(PreferencesController)));
		Assert.Single(Object.FindObjectsOfType(typeof(PlayerControlsCSharp)));
	}

	[Fact]
	public void GlobalsControllerLooksUpItsDrones()
	{
		// Before any instance, B gives the built-in 4 and 50.
		Assert.Equal(4, GlobalsController.getMissiles("B"));
		Assert.Equal(50, GlobalsController.getForwardForce("B"));
		Application.platform = RuntimePlatform.OSXPlayer;
		World.Build(() =>
		{
			GlobalsController globals = new GameObject("GlobalsController").AddComponent<GlobalsController>();
			globals.droneNames = new[] { "A", "B" };
			globals.droneMissiles = new[] { 1, 2 };
			globals.droneForwardForce = new[] { 55, 66 };
		});
		Assert.Equal(2, GlobalsController.getMissiles("B"));
		Assert.Equal(66, GlobalsController.getForwardForce("B"));
		// C is unknown, so it gets A's 55.
		Assert.Equal(55, GlobalsController.getForwardForce("C"));
		Assert.Equal("MacOSX", GlobalsController.theControllerInstance.currentPlatform);
		// A newer one replaces it, object and all.
		GlobalsController first = GlobalsController.theControllerInstance;
		World.Build(() => new GameObject("GlobalsController").AddComponent<GlobalsController>());
		Assert.False(first.gameObject);
	}

	[Fact]
	public void MusicKeepsPlayingFromOneControllerAcrossScenes()
	{
		Load("iDrone");
		MusicController music = Music();
		Assert.True(music.audio.loop && music.audio.ignoreListenerVolume && music.audio.isPlaying);
		Assert.Equal("menuMusic", music.audio.clip.name);
		music.SetVolume(0.25f);
		Assert.Equal(0.25f, music.GetVolume());
		music.Stop();
		Assert.False(music.audio.isPlaying);

		Load("iDroneSelect");
		Assert.Same(music, Music());
		// Stopped on the menu, it plays again here with this scene's levelMusic.
		Assert.True(music && music.audio.isPlaying);
		Assert.Equal("selectMusic", music.audio.clip.name);
		Assert.Single(Object.FindObjectsOfType(typeof(MusicController)));

		// A newer controller, as a scene that holds one brings, replaces the kept one, object and all.
		Object.Instantiate(Globals.theControllerInstance.musicControllerPrefab);
		Assert.False(music.gameObject);
		// Only the new controller's source is left.
		Assert.Single(Object.FindObjectsOfType(typeof(AudioSource)));
	}

	[Fact]
	public void PreferencesSavedBySynchronizeAreReadOnTheNextStart()
	{
		Load("iDrone");
		// Nothing saved yet: the defaults.
		Assert.Equal(1, PreferencesController.effectsVolume);
		Assert.Equal(1, PreferencesController.musicVolume);
		Assert.True(PreferencesController.showTargetBeacon);
		Assert.False(PreferencesController.showTargetLight || PreferencesController.infiniteMissiles || PreferencesController.haveMedal3);
		Assert.Equal("", PreferencesController.selectedDrone);

		PreferencesController.effectsVolume = 0.25f;
		PreferencesController.showTargetBeacon = false;
		PreferencesController.selectedDrone = "Reaper";
		PreferencesController.haveMedal3 = true;
		PreferencesController kept = (PreferencesController)PreferencesController.theControllerInstance;
		kept.Synchronize();
		// Each setting is saved as its name, a tab and its value.
		Assert.Contains("selectedDrone\tReaper", File.ReadAllText(prefs));
		// A newer controller replaces the kept one, object and all.
		Object.Instantiate(Globals.theControllerInstance.preferencesControllerPrefab);
		Assert.False(kept.gameObject);

		// A fresh world reads the saved file back; haveMedal2 was never set.
		NewWorld();
		Load("iDrone");
		Assert.Equal(0.25f, PreferencesController.effectsVolume);
		Assert.False(PreferencesController.showTargetBeacon);
		Assert.Equal("Reaper", PreferencesController.selectedDrone);
		Assert.True(PreferencesController.haveMedal3);
		Assert.False(PreferencesController.haveMedal2);
	}

	[Fact]
	public void APhoneTapIsRecordedSoTheMenuActsOnceWhenTheFingerLifts()
	{
		Load("iDrone");
		// Inside newGamePlane, x 40 to 220 and y 150 to 198.
		World.Press(130, 170);
		World.Frame();
		Assert.Equal((int)PlayerControlsCSharp.TouchEvent.Began, PlayerControlsCSharp.lastTouchEvent);
		// Pressing alone starts no load.
		Assert.False(Gui("loadingPlane").enabled);

		World.Release();
		World.Frame();
		// The release opens mission select, whose scene is iDrone1.
		Assert.Equal("iDrone1", World.scene);
		Assert.Equal((int)TouchPhase.Ended, PlayerControlsCSharp.lastTouchEvent);
	}
}
