// A plain stand-in for the engine's input, screen, time, GUI, sound, art, animation, gizmos and
// saved preferences, written for this project's scripts; not the engine. Sound and art are named
// placeholders that draw and play nothing.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer }

	public static class Application
	{
		// The phone the game was made for, unless the host sets another.
		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { World.levelToLoad = name; }
		public static void Quit() { World.quit = true; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		// At 0 the game's time stands still.
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public TouchPhase phase;
	}

	// The mouse, and the one touch that a press makes on the phone.
	public static class Input
	{
		internal static bool held, down, up;
		// Measured from the bottom left of the screen.
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButtonUp(int button) { return up; }
		public static int touchCount { get { return held || up ? 1 : 0; } }
		public static Touch GetTouch(int index) { return new Touch { phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : TouchPhase.Stationary }; }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	// Kept in a plain text file, a key and a value to a line.
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, string> values;

		internal static void Open(string path)
		{
			file = path;
			values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void Save() { File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value)); }
	}

	public class Texture : Object { }
	public class GUISkin : Object { }
	public class AudioClip : Object { }
	public class AnimationClip : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 o) ? o : new Vector2(); }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool ignoreListenerVolume;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	// A picture on the screen. Its rectangle is centred on its position, sized by its scale, both
	// as fractions of the screen, then moved and grown by pixelInset in pixels.
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		// It answers for a hidden picture too.
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			Rect r = new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
			return r.Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	// The immediate GUI: controls answer the mouse as they are called. Its rectangles measure y
	// from the top of the screen.
	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;

		static bool Under(Rect position)
		{
			return position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static void Box(Rect position, GUIContent content) { }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, Texture image) { }
		public static bool Button(Rect position, Texture image) { return Input.GetMouseButtonUp(0) && Under(position); }
		public static bool Toggle(Rect position, bool value, string text) { return Input.GetMouseButtonUp(0) && Under(position) ? !value : value; }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			if (!Input.GetMouseButton(0) || !Under(position)) return value;
			return leftValue + (rightValue - leftValue) * (Input.mousePosition.x - position.x) / position.width;
		}
	}

	public enum WrapMode { Once, Loop }

	public class AnimationState
	{
		public WrapMode wrapMode;
		public int layer;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		WrapMode mode;
		string playing;

		public AnimationState this[string name] { get { return states[name]; } }
		// Sets every state's wrap mode too.
		public WrapMode wrapMode
		{
			get { return mode; }
			set { mode = value; foreach (AnimationState s in states.Values) s.wrapMode = value; }
		}
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { wrapMode = mode }; }
		public void Stop() { playing = null; }
		public void CrossFade(string animation) { playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	// Records what is drawn, for a host to read.
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static readonly List<string> drawn = new List<string>();
		public static void DrawLine(Vector3 from, Vector3 to) { drawn.Add("line " + color + " " + from + " " + to); }
		public static void DrawIcon(Vector3 center, string name) { drawn.Add("icon " + name + " " + center); }
	}
}
