using UnityEngine;

/// <summary>
/// A pedestrian the projectile and cars can hit; a fall turns it into a ragdoll once.
/// </summary>
public class Person2 : MonoBehaviour
{
    public bool isRagDoll;
    public bool isBusker;
    public Animator animator;
    public Rigidbody rigidbodyRef;
    public AudioSource source;

    public void HitByPoop(bool fall)
    {
        source.PlayOneShot(Score.instance.GetHitClip());
        if (fall && !isRagDoll)
        {
            isRagDoll = true;
            animator.enabled = false;
            rigidbodyRef.isKinematic = false;
            source.PlayOneShot(Score.instance.GetYellClip());
        }
    }
}
