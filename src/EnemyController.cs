using UnityEngine;
using System;
using System.Collections;

// Require a character controller to be attached to the same game object
[System.Serializable]
[RequireComponent(typeof(CharacterController))]

public class EnemyController : MonoBehaviour {
    public int speed = 1;
    public int rotationSpeed = 1;
    public float shootRange = 15;
    public float attackRange = 30;
    public float shootAngle = 4;
    public float dontComeCloserRange = 5;
    public float delayShootTime = .35f;

    public float pickNextWaypointDistance = 2;

    public Transform target;
    public Transform miniMapItem;

    float lastShot = -10;

    void Start() {
        StartCoroutine(Patrol());
    }

    public IEnumerator Patrol() {
        var position = transform.position;
        while (true) {
            
            // A new random point is picked once the last one is within reach.
            if (Vector3.Distance(transform.position, position) <= pickNextWaypointDistance) {
                var randomTarget = AutoTarget.FindRandom();
                position = randomTarget.transform.position;
            }
            // Turns toward the point at rotationSpeed and moves to it at speed units a second.
            var rotation = Quaternion.LookRotation(position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, rotationSpeed * Time.deltaTime);
            transform.position = Vector3.MoveTowards(transform.position, position, speed * Time.deltaTime);

            // Only x and z come from the enemy's world position; the marker keeps its own height.
            var pos = miniMapItem.position;
            pos.x = transform.position.x;
            pos.z = transform.position.z;
            miniMapItem.position = pos;

            // Waits one frame between steps.
            yield return null;
        }
    }
}
