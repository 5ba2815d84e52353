/*
 * Fires a missile when a press lands in the top-right quarter of the screen. It spawns the missile
 * ahead of and below this object, which must have a collider.
 */
using UnityEngine;

[System.Serializable]
public class MissileLauncher : MonoBehaviour {
	
	public GameObject missile;
	Rect launchMissileBounds;
	Vector2 touchPoint;
	
	// Use this for initialization
	public void Start () {
		// Input y grows upward, so this is the top-right quarter; on 480x320 it is Rect(360, 240,
		// 120, 80).
		launchMissileBounds = new Rect(Screen.width - Screen.width/ 4, Screen.height - Screen.height/ 4, Screen.width/ 4, Screen.height/ 4);
	}
	
	// Update is called once per frame
	public void Update () {
		if(Input.GetMouseButtonDown(0)){
               
            touchPoint.x = Input.mousePosition.x;
            touchPoint.y = Input.mousePosition.y;
		
	    	if(launchMissileBounds.Contains(touchPoint))
		        {
		    	    // The local offset (0, -4, 10) is turned into a world point, so the missile
		    	    // appears ten units ahead of the launcher and four units below it.
		    	    Vector3 newPos = new Vector3(0, -0.4f, 1) * 10;
			        newPos = transform.TransformPoint(newPos);
            		GameObject newMissile = Instantiate( missile, newPos, transform.rotation ) as GameObject;
            		// This stops the new missile from hitting its own launcher at once.
            		Physics.IgnoreCollision(newMissile.collider, transform.collider);
		    	
		    	} 
		
		}
	}
}
