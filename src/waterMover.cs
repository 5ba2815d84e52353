using UnityEngine;

[System.Serializable]
public class waterMover : MonoBehaviour 
{
	public float scrollSpeed = 0.1f;
	public float xOffset = 1.0f;
	public float yOffset = 1.0f;
	public GameObject conveyorBelt;
	
	private Material mat;
	// Use this for initialization
	
	public void Start () 
	{
		mat = conveyorBelt.renderer.material;
	}
	
	// FixedUpdate is called at a fixed time step
	public void FixedUpdate () 
	{
		// Offset comes from total elapsed time rather than a running sum, so it does not drift;
		// xOffset and yOffset scale the speed on each axis.
		float offset = Time.time * scrollSpeed;
		mat.SetTextureOffset ( "_MainTex", new Vector2(offset * xOffset, offset * yOffset));
	}

	public void Main () { }
}
