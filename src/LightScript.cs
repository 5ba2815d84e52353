/*
 * Places a target marker on whatever surface lies ahead along this object's forward axis and keeps
 * a minimap plane following it. Start finds or creates the Globals singleton; Update moves the
 * minimap plane every frame and, when the preference allows, raycasts every second frame to place,
 * size and orient the marker.
 */
using UnityEngine;

[System.Serializable]
public class LightScript : MonoBehaviour
{
	public Transform plane;
	public Transform minimapPlane;

	//How far forward the light ray is
	public float range = 250f;
	public int count = 0;
	
	//Has been set off already
	private int didHide = 0;
	
	public Globals globalsPrefab;
	public Globals globalsInstance;
	private PreferencesController preferencesControllerInstance;
	
	// Use this for initialization
	public void Start()
	{
		globalsInstance = Globals.theControllerInstance;
		if(null == globalsInstance)
			globalsInstance = (Globals)Instantiate(globalsPrefab);
		preferencesControllerInstance = globalsInstance.preferencesControllerInstance;
	}

	// Update is called once per frame
	public void Update()
	{
		RaycastHit hit;
		// Only x and z follow this object; the minimap plane keeps its own height.
		Vector3 minimapPosition = minimapPlane.position;
		minimapPosition.x = this.transform.position.x;
		minimapPosition.z = this.transform.position.z;
		minimapPlane.position = minimapPosition;
		minimapPlane.rotation = this.transform.rotation;

		if(!PreferencesController.showTargetLight)
		{
			if(didHide==0)
			{
				plane.position = new Vector3(-1, -1, -1);

				didHide = 1;
				plane.Translate(Vector3.up * 0.1f, Space.Self);
			}
		}
		else if(this.transform.position.y <= range || 0 == didHide)
		{
			// Reached when this object is at or below range in height, or while the marker is
			// still shown (didHide 0) so a miss can still hide it.
			count += 1;
			if(count >= 2)
			{
				count =0;
				if(Physics.Raycast(this.transform.position, this.transform.forward, out hit, range))
				{
					// The marker grows with distance: a hit 50 units away gives size 6, so a scale
					// of 6 by 0.1 by 6.
					float size = 1 + hit.distance/10;
					plane.position = hit.point;
					plane.localScale = new Vector3(size, 0.1f, size);
					didHide = 0;
					plane.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
					// Lifted 0.1 along the surface normal so the marker sits just above the hit
					// surface.
					plane.Translate(Vector3.up * 0.1f, Space.Self);
				}
				else 
				{
					plane.position = new Vector3(-1, -1, -1);
					if(didHide == 0)
					{
						didHide = 1;
						plane.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
						plane.Translate(Vector3.up * 0.1f, Space.Self);
					}
				}
			}
		}
	} //Done Updating
}
