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

    float lastShot = 10 * -1;

    void Start() {
        StartCoroutine(Patrol());
    }

    public IEnumerator Patrol() {
        while (true) {
            
            var randomTarget = AutoTarget.FindRandom();
            var position = randomTarget.transform.localPosition;
            var rotation = randomTarget.transform.localRotation;
            // Local values are copied, so the world pose matches the point only when both share a
            // parent.
            transform.localPosition = position;
            transform.localRotation = rotation;

            // Only x and z come from the enemy's world position; the marker keeps its own height.
            var x = GetComponent<Transform>().position.x;
            var pos = miniMapItem.position;
            pos.x = x;
            miniMapItem.position = pos;

            var z = GetComponent<Transform>().position.z;
            var pos2 = miniMapItem.position;
            pos2.z = z;
            miniMapItem.position = pos2;

            // Waits one frame, so a new random point is picked every frame.
            yield return null;
        }
    }
}
