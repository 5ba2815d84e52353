using UnityEngine;

[System.Serializable]
public class SmoothOrbit : MonoBehaviour
{
	
	public bool ignoreNewTarget = false;
	public Transform target;
	
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	float cameraAngle = 0.0f;
	
	// Use this for initialization
	public void Awake () {
		
	}
	
	// Update is called also once per frame after all items are updated
	public void LateUpdate () {
		// Early out if we don't have a target
		if (!target)	
			return;
		
		// Stops a non-kinematic target from spinning, so its heading stays steady while it is
		// viewed.
		if ( !target.rigidbody.isKinematic  )		
			target.rigidbody.angularVelocity = new Vector3( 0, 0, 0 );
		
		
		var wantedRotationAngle = target.eulerAngles.y;		
		var wantedHeight = target.position.y + height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		var deltaTime = Time.deltaTime;
		
		//Rotate continously 
		cameraAngle += deltaTime * 5;
		if(cameraAngle >= 360)
		{
			cameraAngle -= 360;
		}
		currentRotationAngle = cameraAngle;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * deltaTime);
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		var newPosition = target.position - currentRotation * Vector3.forward * distance;
		// Height is set apart from the orbit so it eases on its own damping rate.
		newPosition.y = currentHeight;
		transform.position = newPosition;
		
		
		// Always look at the target
		transform.LookAt (target);
		
		
	}
	
	
	/// <summary>
	/// A retarget request that is dropped while ignoreNewTarget is set; NewTargetUnconditional
	/// always replaces the target.
	/// </summary>
	public void NewTarget( Transform a_transform )
	{
		if(!ignoreNewTarget)
			target = a_transform;

	}
	
	
	public void NewTargetUnconditional( Transform a_transform )
	{
			target = a_transform;
	
	}

	public void Main () { }
}
