using UnityEngine;

public class Seagull : MonoBehaviour {
    public Rigidbody rigidbodyRef;
    public Animator animator;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter(Collision collision)
    {
        // Hit by the projectile, the bird becomes physical and its animation stops so it falls.
        if(collision.collider.tag == "Poop")
        {
            rigidbodyRef.isKinematic = false;
            rigidbodyRef.AddForce(Vector3.down, ForceMode.Impulse);
            animator.speed = 0;
            animator.enabled = false;
        }
    }
}
