using UnityEngine;

/// <summary>
/// The game's registration check, on the object named "Register". Nothing in the game sets it, so
/// it stays false.
/// </summary>
[System.Serializable]
public class Register : MonoBehaviour
{
	public static bool isRegistered = false;
}
