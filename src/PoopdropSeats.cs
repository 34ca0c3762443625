/*
 * Each physics step moves the rigidbody to the tracked transform's pose, so it follows that
 * transform through physics.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoopdropSeats : MonoBehaviour
{
    public Transform trackedObject;
    public Rigidbody rigidobdyRef;

    private void FixedUpdate()
    {
        rigidobdyRef.MovePosition(trackedObject.position);
        rigidobdyRef.MoveRotation(trackedObject.rotation);
    }
}
