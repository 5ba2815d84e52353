/*
 * Splits the screen into zones and, on a mouse press, loads the first game scene from the
 * lower-left quarter or quits from the lower-right area.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuLauncher : MonoBehaviour {
	
	public GameObject missile;
	Rect newgameBounds;
	Rect quitgameBounds;
	Vector2 touchPoint;
	
	// Use this for initialization
	public void Start () {
		// Input.mousePosition starts at the bottom-left, so y from 0 to height/2 is the lower half
		// of the screen.
		newgameBounds = new Rect(0, 0, Screen.width/2, Screen.height/2);
		quitgameBounds = new Rect(Screen.width/ 2, 0, Screen.width, Screen.height /2);
	}
	
	// Update is called once per frame
	public void Update () {
		if(Input.GetMouseButtonDown(0)){
               
            touchPoint.x = Input.mousePosition.x;
            touchPoint.y = Input.mousePosition.y;
			
            if(newgameBounds.Contains(touchPoint))
                Application.LoadLevel ("iDrone1");
			else if (quitgameBounds.Contains(touchPoint))
                Application.Quit();
		
		}
	}
}
