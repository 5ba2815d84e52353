/*
 * Lists the two pickup kinds, health and rocket, as a serializable enum.
 */
using UnityEngine;

[System.Serializable]
public enum PickupType
{
	Health,
	Rocket
}
