/*
 * Flies a bird straight at its target at constant speed and destroys it once it is within one
 * unit. A Poop-tagged contact turns it into a falling ragdoll that stops steering.
 */
using UnityEngine;

public class Bird : MonoBehaviour {
	public Transform target;
	public float speed = 3;
	public bool isRagDoll;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!isRagDoll) {
			if (target != null) {
				// Velocity is overwritten every frame, so gravity and forces take effect only
				// after isRagDoll is set.
				GetComponent<Rigidbody> ().velocity = (target.position - transform.position).normalized * speed;
				if (Vector3.Distance (target.position, transform.position) < 1) {
					Destroy (this.gameObject);
				}
			}
		}
	}	

	void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint contact in collision) {
			if (contact.otherCollider.tag == "Poop") {
				isRagDoll = true;
				GetComponent<Rigidbody> ().useGravity = true;
				GetComponent<Rigidbody> ().AddForce (Vector3.down);
			}
		}
	}

}
