/*
 * A coaster car that rides by animation until it is knocked loose and then falls under physics.
 * FixedUpdate keeps a velocity measured from the car's movement. Fall detaches the car, stops the
 * animator and gives that velocity to the now non-kinematic rigidbody, so the car keeps moving the
 * way it was. A poop hit also calls Fall on every listed coaster.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rollercoaster : MonoBehaviour
{
    public List<Rollercoaster> otherCoasters;

    private Rigidbody rigidbodyRef;
    private Animator animator;
    private Vector3 velocity;
    public AudioSource coasterSound;
    private bool hit;
    private Vector3 lastPosition;

    private void Start()
    {
        animator = GetComponent<Animator>();
        rigidbodyRef = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {
            Fall();
        }
    }

    private void FixedUpdate()
    {
        // Measured from position change rather than read from the rigidbody, so Fall can hand over
        // the speed the animation was giving; moving 0.2 units in a 0.02 s step gives 10 units per
        // second.
        velocity = (transform.position - lastPosition) / Time.fixedDeltaTime;
        lastPosition = transform.position;

        // Cars that fell off the track are turned off once they drop below KillZ.
        if (transform.position.y < GameManager.KillZ)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Poop" && !hit)
        {
            // The objective and its 1 cash are granted only the first time the derail is recorded.
            if (!GameManager.CompletedObjective("lvl3-derail"))
            {
                GameManager.CompleteObjective("lvl3-derail");
                GameManager.AddCash(1);
            }

            foreach (Rollercoaster coaster in otherCoasters)
            {
                coaster.Fall();
            }
        }
    }

    public void Fall()
    {
        if (!hit)
        {
            transform.parent = null;
            animator.enabled = false;
            rigidbodyRef.isKinematic = false;
            rigidbodyRef.velocity = velocity;
            hit = true;

            if (coasterSound != null)
            {
                coasterSound.Stop();
            }
        }
    }
}
