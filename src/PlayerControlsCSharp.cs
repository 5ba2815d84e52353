using UnityEngine;

/// <summary>
/// Records the phone's touches. After each frame's Updates it keeps the phase of the current
/// touch, so on the frame the finger lifts the screens still see the Began of that touch, once.
/// </summary>
[System.Serializable]
public class PlayerControlsCSharp : MonoBehaviour
{
	// The values are those of the engine's TouchPhase, which LateUpdate records.
	public enum TouchEvent
	{
		Began = (int) TouchPhase.Began,
		Moved = (int) TouchPhase.Moved
	}

	// -1 until a touch is recorded
	public static int lastTouchEvent = -1;

	private static PlayerControlsCSharp theControllerInstance = null;

	// Called once at start: one kept object records the touches in every scene.
	public static void iPhoneSetup()
	{
		if(theControllerInstance)
			return;
		lastTouchEvent = -1;
		GameObject controls = new GameObject("PlayerControls");
		theControllerInstance = (PlayerControlsCSharp) controls.AddComponent(typeof(PlayerControlsCSharp));
		DontDestroyOnLoad(controls);
	}

	public void LateUpdate()
	{
		if(Input.touchCount > 0)
			lastTouchEvent = (int) Input.GetTouch(0).phase;
	}
}
