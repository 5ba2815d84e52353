using System;
using System.IO;
using UnityEngine;

// The engine's part, and no more: it starts the stand-in engine as the phone the game was made
// for, builds each scene the game loads (Scenes) and runs frames. Commands, one a line:
//   click X Y   taps the screen at pixel X,Y, measured from the bottom left
//   wait S      runs S seconds of frames
public static class Program
{
	public static void Main()
	{
		World.Reset(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		World.sceneBuilder = Scenes.Build;
		Application.LoadLevel("iDrone");
		World.Run(1.5f);
		Print();
		string line;
		while(!World.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 3 && words[0] == "click")
			{
				// Pressed for one frame, released on the next, then time for the next tap.
				World.Press(float.Parse(words[1]), float.Parse(words[2]));
				World.Frame();
				World.Release();
				World.Frame();
				World.Run(1.5f);
			}
			else if(words.Length == 2 && words[0] == "wait")
				World.Run(float.Parse(words[1]));
			else
			{
				Console.WriteLine("commands: click X Y, wait S");
				continue;
			}
			Print();
		}
		if(World.quit)
			Console.WriteLine("the game quit");
	}

	static void Print()
	{
		Console.WriteLine("scene " + World.scene);
		foreach(GUITexture gui in UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
			if(gui.enabled)
				Console.WriteLine("  " + gui.name + ": " + (gui.texture ? gui.texture.name : "no texture"));
		// The models in view: the awards screen's medals and the drone select screen's drone.
		foreach(ViewAwardsControls awards in UnityEngine.Object.FindObjectsOfType(typeof(ViewAwardsControls)))
		{
			foreach(GameObject medal in awards.awardMedals)
				PrintMedal(medal);
			PrintMedal(awards.finalMedal);
		}
		foreach(SelectDroneControls select in UnityEngine.Object.FindObjectsOfType(typeof(SelectDroneControls)))
			foreach(GameObject drone in select.droneModels)
				if(drone.active)
					Console.WriteLine("  drone " + drone.name);
		if(GameObject.Find("Options"))
			Console.WriteLine("options panel open");
		foreach(LightScript laser in UnityEngine.Object.FindObjectsOfType(typeof(LightScript)))
			Console.WriteLine("target marker at " + laser.plane.position);
		AudioSource music = ((MusicController) MusicController.theControllerInstance).audio;
		Console.WriteLine("effects volume " + AudioListener.volume.ToString("0.00"));
		Console.WriteLine("music " + music.clip.name + (music.isPlaying ? " playing" : " stopped") + " at " + music.volume.ToString("0.00"));
		// What the game's scripts made or destroyed since the last command.
		foreach(string change in World.log)
			Console.WriteLine("  " + change);
		World.log.Clear();
	}

	// A medal whose own object is active, with its face's texture and alpha where it has one.
	static void PrintMedal(GameObject medal)
	{
		if(!medal.active)
			return;
		Material face = ((Renderer) medal.GetComponentsInChildren(typeof(MeshRenderer), true)[0]).material;
		Console.WriteLine("  medal " + medal.name + (face.mainTexture ? ": " + face.mainTexture.name + " at alpha " + face.color.a.ToString("0.##") : ""));
	}
}
