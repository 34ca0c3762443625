/*
 * Each duck reacts to its first Poop collision by firing a bullet forward and slightly upward with
 * a sound, and adds to a count shared by all ducks. Three hits complete the duck game objective.
 */
using UnityEngine;

public class DuckGame : MonoBehaviour {
	/// <summary>
	/// This field is static, so all ducks share it; OnLevelWasLoaded clears it on every load.
	/// </summary>
	static int numDucks = 0;
	public GameObject bulletPrefab;
	public AudioSource source;
	public Transform firePoint;
	bool wasHit;
	// Use this for initialization
	void OnLevelWasLoaded (int level) {
		numDucks = 0;
	}

	void CheckStatus()
	{
		if (numDucks >= 3) {
			if (!GameManager.CompletedObjective ("lvl3-duckgame", false)) {
				GameManager.CompleteObjective ("lvl3-duckgame", true);
			}
		}
	}

	void Fire()
	{
		GameObject bullet = Instantiate (bulletPrefab, firePoint.position, firePoint.rotation);
		bullet.GetComponent<Rigidbody> ().velocity = firePoint.forward * 15f+firePoint.up*5f;
		source.Play ();

	}
	void OnCollisionEnter (Collision collision)
	{
		if (!wasHit) {
			if (collision.collider.tag == "Poop") {
				wasHit = true;
				numDucks += 1;
				Fire ();
				CheckStatus ();
			}
		}
	}
		
}
