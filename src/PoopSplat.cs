/*
 * When a Person or Poop Detector collider enters this trigger, its Person2 gets HitByPoop(true),
 * but the 100 "Slip!" points count only if it is not yet a ragdoll.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoopSplat : MonoBehaviour
{
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Person" || collider.tag == "Poop Detector")
        {
            Person2 person = collider.GetComponentInParent<Person2>();
            if (person.isRagDoll == false)
            {
                GameManager.AddScore(100, collider.gameObject.transform.position, "Slip!", 10f);
            }
            collider.GetComponentInParent<Person2>().HitByPoop(true);
        }
    }
}
