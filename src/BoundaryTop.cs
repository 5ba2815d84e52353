using UnityEngine;

/// <summary>
/// Same fog layers as the right boundary, but driven by the drone's height past the top of the
/// level.
/// </summary>
[System.Serializable]
public class BoundaryTop : MonoBehaviour 
{
	public GUITexture fog1;
	public GUITexture fog2;
	public GUITexture fog3;
	private int count;
	
	public void Awake ()
	{
		count = 0;
		fog1.transform.position = new Vector3(0, 0, 1);
		fog1.transform.localScale = Vector3.zero;
		fog1.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		fog2.transform.position = new Vector3(0, 0, 1);
		fog2.transform.localScale = Vector3.zero;
		fog2.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		fog3.transform.position = new Vector3(0, 0, 1);
		fog3.transform.localScale = Vector3.zero;
		fog3.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
	}
	
	public void OnTriggerEnter(Collider other)
	{
	}
	
	public void OnTriggerStay(Collider other)
	{
		Vector3 aircraftPos;
        float cameraPosition, g, r, b;
		count += 1;
		if(count >= 2)
		{
			count =0;
			if (other.name == "PredatorB"){
				g = Random.value/3;
				r = Random.value/3;
				// The three weights sum to 1, so only the mix of layers flickers, not the total
				// strength.
				b = 1 - g - r;
				
				aircraftPos = other.transform.position;
				cameraPosition = aircraftPos.y;
				
				Color fogColor1 = fog1.color;
				// At y = 790 the strength is (790 - 390) / 400 = 1. It grows past 1 higher up and
				// is negative below 390.
				fogColor1.a = (((cameraPosition - 390)/400)* g);
				fog1.color = fogColor1;
				Color fogColor2 = fog2.color;
				fogColor2.a = (((cameraPosition - 390)/400)* r);
				fog2.color = fogColor2;
				Color fogColor3 = fog3.color;
				fogColor3.a = (((cameraPosition - 390)/400)*b);
				fog3.color = fogColor3;
			}
		}
	}
	
	/// <summary>
	/// Any collider leaving clears the fog, not just the drone.
	/// </summary>
	public void OnTriggerExit(Collider other)
	{
		int opacity = 0;
		Color fogColor1 = fog1.color;
		fogColor1.a = opacity;
		fog1.color = fogColor1;
		int opacity2 = 0;
		Color fogColor2 = fog2.color;
		fogColor2.a = opacity2;
		fog2.color = fogColor2;
		int opacity3 = 0;
		Color fogColor3 = fog3.color;
		fogColor3.a = opacity3;
		fog3.color = fogColor3;
	}
}
