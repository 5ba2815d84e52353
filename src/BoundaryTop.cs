/*
 * Fades in three full-screen fog overlays while a collider named PredatorB stays in this trigger,
 * with total opacity rising with its height. Awake sizes the overlays, OnTriggerStay sets their
 * alpha on every second call, and OnTriggerExit zeroes all three for any collider that leaves.
 */
using UnityEngine;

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
		// Zero scale leaves the overlay's size to pixelInset alone, which spans the whole screen.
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
        float aircraftHeight, weight1, weight2, weight3;
		count += 1;
		// The counter is shared by all colliders, so work runs on every second stay call,
		// whichever collider caused it.
		if(count >= 2)
		{
			count =0;
			if (other.name == "PredatorB"){
				weight1 = Random.value/3;
				weight2 = Random.value/3;
				// weight1 and weight2 fall in 0 to 1/3, so weight3 lies in 1/3 to 1 and the three
				// always sum to 1.
				weight3 = 1 - weight1 - weight2;
				
				aircraftPos = other.transform.position;
				aircraftHeight = aircraftPos.y;
				
				Color fogColor1 = fog1.color;
				// The factor grows by 1 per 400 units above 390 and is not clamped here: at y =
				// 590 it is 0.5, and weights 0.2, 0.1, 0.7 give alphas 0.1, 0.05, 0.35.
				fogColor1.a = (((aircraftHeight - 390)/400)* weight1);
				fog1.color = fogColor1;
				Color fogColor2 = fog2.color;
				fogColor2.a = (((aircraftHeight - 390)/400)* weight2);
				fog2.color = fogColor2;
				Color fogColor3 = fog3.color;
				fogColor3.a = (((aircraftHeight - 390)/400)*weight3);
				fog3.color = fogColor3;
			}
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		Color fogColor1 = fog1.color;
		fogColor1.a = 0;
		fog1.color = fogColor1;
		Color fogColor2 = fog2.color;
		fogColor2.a = 0;
		fog2.color = fogColor2;
		Color fogColor3 = fog3.color;
		fogColor3.a = 0;
		fog3.color = fogColor3;
	}
}
