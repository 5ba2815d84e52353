using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in is one shared world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh world with the example's scenes and its own PlayerPrefs file.
public abstract class WorldTest : IDisposable
{
	protected readonly string prefs = Path.GetTempFileName();

	protected WorldTest()
	{
		File.Delete(prefs);
		NewWorld();
	}

	public void Dispose()
	{
		File.Delete(prefs);
		Register.isRegistered = false;
	}

	// The next start of the game, on the same PlayerPrefs file.
	protected void NewWorld(string saved = null)
	{
		if(saved != null)
			File.WriteAllText(prefs, saved.Replace(' ', '\t').Replace(';', '\n'));
		World.Reset(prefs);
		World.sceneBuilder = Scenes.Build;
	}

	// Loads the scene and runs past the menus' one-second grace.
	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		World.Frame();
		World.Run(1.5f);
	}

	// Pressed for a frame, released on the next, as the example taps.
	protected static void Tap(float x, float y)
	{
		World.Press(x, y);
		World.Frame();
		World.Release();
		World.Frame();
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectsOfType(typeof(T)).FirstOrDefault();
	}

	protected static GUITexture Gui(string name)
	{
		return GameObject.Find(name).GetComponent<GUITexture>();
	}

	// The names of the enabled pictures.
	protected static string[] Shown()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>().Where(g => g.enabled).Select(g => g.name).ToArray();
	}

	protected static MusicController Music()
	{
		return (MusicController)MusicController.theControllerInstance;
	}

	protected static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
	{
		Assert.True(Vector3.Distance(expected, actual) < within, "expected " + expected + ", was " + actual);
	}
}
