using UnityEngine;

/// <summary>
/// Locks chosen axes in the object's own local frame, not world axes.
/// </summary>
[AddComponentMenu("Physics/Constrain Motion")]
[System.Serializable]
public class ConstrainMotion : MonoBehaviour 
{

	public bool xMotion = true;
	public bool yMotion = true;
	public bool zMotion = true;
	
	//This script stops a physically simulated object from moving in the x,y or z directions
	public void FixedUpdate ()
	{
		// Copy our current velocity into v
		var v = transform.InverseTransformDirection(rigidbody.velocity);

		// Clear the free axes, so only the restrained axes' motion stays in v
		if (xMotion) v.x = 0;
		if (yMotion) v.y = 0;
		if (zMotion) v.z = 0;

		// Modify our velocity by adding - v so that the axes that we restrained motion on have a
		// velocity of 0 and the rest of the axes are unchanged.
		rigidbody.AddRelativeForce(-v, ForceMode.VelocityChange);
	}
}
