/*
 * When a Person collider hits this vehicle, the person gets HitByPoop(true) and 300 "Runover!"
 * points are added at the first contact point, once per such collision.
 */
using UnityEngine;

public class VehicleCollider : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        Collider collider = collision.collider;
        if (collider.tag == "Person")
        {
            collider.GetComponentInParent<Person2>().HitByPoop(true);
            GameManager.AddScore(300, collision.contacts[0].point, "Runover!", 40f);
        }
    }
}
