/*
 * Plays a random clip at a random pitch on a collision or trigger entry whose tag passes the
 * filter. PlaySound gates each play three ways. oneShot stops it after the first play. A cooldown
 * counted down in Update keeps plays delayTimer seconds apart. With a rigidbody, velocity must
 * have changed by at least velocityThreshold since the last physics step.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundEmitter : MonoBehaviour
{
    public AudioClip[] soundClips;
    /// <summary>
    /// Built from collisionTags once in Start; later changes to the array do not reach it.
    /// </summary>
    private HashSet<string> collisionKeys = new HashSet<string>();
    public string[] collisionTags;
    public bool oneShot;
    private bool fired;
    public bool inverseTags;
    private AudioSource source; // our target audio source
    private Rigidbody rigidbodyRef;
    private float currentDelayTime;
    private Vector3 previousVelocity;

    public float minPitch = 0.75f;
    public float maxPitch = 1.25f;
    public float velocityThreshold = 0.75f;
    public float delayTimer = 0.1f;


    // Use this for initialization
    private void Start()
    {
        source = GetComponent<AudioSource>();
        rigidbodyRef = GetComponent<Rigidbody>();
        for (int i = 0; i < collisionTags.Length; i++)
        {
            collisionKeys.Add(collisionTags[i]);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (currentDelayTime > 0)
        {
            currentDelayTime -= Time.deltaTime;
            if (currentDelayTime < 0)
            {
                currentDelayTime = 0;
            }
        }
    }

    private void FixedUpdate()
    {
        if (rigidbodyRef != null)
        {
            // Sampled every physics step, so a collision callback can compare the new velocity
            // with the one before impact.
            previousVelocity = rigidbodyRef.velocity;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collisionTags == null || collisionTags.Length == 0)
        {
            PlaySound();
        }
        else
        {
            bool hasCollisionTag = collisionKeys.Contains(collision.collider.tag);

            // With inverseTags false only listed tags play; with it true only unlisted tags do.
            if (hasCollisionTag == !inverseTags)
            {
                PlaySound();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (collisionTags == null || collisionTags.Length == 0)
        {
            PlaySound();
        }
        else
        {
            bool hasCollisionTag = collisionKeys.Contains(other.tag);

            if (hasCollisionTag == !inverseTags)
            {
                PlaySound();
            }
        }
    }

    private void PlaySound()
    {
        if (oneShot && fired)
        {
            return;
        }
        if (currentDelayTime <= 0)
        {
            if (soundClips.Length > 0)
            {
                if (rigidbodyRef != null)
                {
                    //only play sound if the velocity change is above a threshold
                    float velocityDifference = (rigidbodyRef.velocity - previousVelocity).magnitude;
                    // Falling at 3 units/s and bouncing up at 1 is a change of 4, well above 0.75,
                    // while a gentle touch stays silent.
                    if (velocityDifference < velocityThreshold)
                    {
                        return;
                    }
                };

                int soundIndex = Random.Range(0, soundClips.Length);

                if (source != null && source.isActiveAndEnabled)
                {
                    // Uniform between the limits: Random.value 0.5 gives 0.5 × 0.5 + 0.75 = 1.0
                    // with the defaults.
                    source.pitch = Random.value * (maxPitch - minPitch) + minPitch;
                    source.PlayOneShot(soundClips[soundIndex]);
                    // Cooldown and fired are set only when a clip actually played, so a disabled
                    // source does not use up a one-shot.
                    currentDelayTime = delayTimer;
                    fired = true;
                }
            }
        }
    }
}
