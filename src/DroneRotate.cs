using UnityEngine;

//Controls the drone rotating on it's y axis at a user defined speed

[System.Serializable]
public class DroneRotate : MonoBehaviour 
{
	//The speed that the drone rotates at
	public float rotateSpeed = 5f;

	// Update is called once per frame
	public void Update () 
	{
		// The speed is in degrees per second because it is scaled by frame time.
		transform.Rotate(0f, rotateSpeed * Time.deltaTime, 0f);
	}
}
