/*
 * Drives a missile by physics and ends it on impact or timeout. Each physics step pushes it
 * forward. Start schedules Kill after timeOut seconds, and a collision calls Kill earlier after
 * spawning the explosion.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class MissileTrajectory : MonoBehaviour
{
	public GameObject	explosion;
	public GameObject	explode;
	public float		timeOut = 3.0f;
	
	public void FixedUpdate()
	{
		// The force of 200 is added on every physics step, so the missile keeps speeding up until
		// drag or impact.
		rigidbody.AddForce(transform.TransformDirection(Vector3.forward) * 200);
	}

	// Use this for initialization
	public void Start () {
		Invoke ("Kill", timeOut);		
	}
	public void SetLaunchSound( GameObject a_gameObject )
	{
	}

	public void SetExplodeSound( GameObject a_gameObject )
	{
		// explode must be set here or in the inspector and must carry an audio source, because
		// Kill plays it.
		explode=a_gameObject;
	}

	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public void OnCollisionEnter (Collision collision)
	{
			// The explosion is turned so its up axis follows the surface normal at the first
			// contact point.
			Quaternion rot = Quaternion.FromToRotation (Vector3.up, collision.contacts [0].normal);	
			Instantiate (explosion, collision.contacts [0].point, rot);	
			explode.transform.position = collision.contacts[0].point;
			Kill();
	}
	
	public void Kill ()
	{
		// The missile's own sound is muted, and the separate explode object plays the blast sound,
		// which can still sound after this object is destroyed.
		audio.volume=0;
		explode.audio.Play();
		ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));

		// Emission stops only if a child emitter is found.
		if (emitter)
		emitter.emit = false;
	
		Destroy(gameObject);
		
		
	}
}
