/*
 * Launches one projectile from this object's position and rotation and hands the camera to it.
 * Start registers the shooter and its camera with GameManager unless the intro is playing. Update
 * maps Space to Fire and R to a restart. Fire spawns and sets up a Poop2 only while canShoot is
 * set and nothing has been fired yet.
 */
using UnityEngine;

public class PoopShooter2 : MonoBehaviour
{
    public GameObject poopPrefab;
    public bool wasFired;
    public Camera viewCamera;
    public float transitionSpeed = 0.25f;
    public float force = 10f;
    public Animator poopMeterAnimator;
    public bool canShoot;
    public float startingAngle = 20f;
    public float cameraYaw;
    /// <summary>
    /// Set in Start when the intro is not playing and cleared on the first R press, so this shooter
    /// restarts at most once.
    /// </summary>
    private bool canRestart;

    // Use this for initialization
    private void Start()
    {
        if (GameManager.IsPlayingIntro == false)
        {
            GameManager.MainCamera = viewCamera;
            GameManager.Shooter = this;
            canRestart = true;
            GameManager.SetJumpText("Fire");

        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (GameManager.IsPlayingIntro == false)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                Fire();
            }

            if (Application.isMobilePlatform == false && Input.GetKeyDown(KeyCode.R) && canRestart)
            {
                canRestart = false;
                GameManager.Restart();
            }
        }
    }

    public void Fire()
    {
        if (!wasFired && canShoot)
        {
            GameManager.SetJumpText("Jump");
            GameObject poop = Instantiate(poopPrefab, transform.position, transform.rotation);
            Poop2 poopRef = poop.GetComponent<Poop2>();
            GameManager.Poop = poopRef;

            //change the maincamera to the view camera on the poop
            GameManager.MainCamera = poopRef.cameraArm.viewCamera;

            GameManager.PoopShot();
            // Speed is force × PoopShootForce × 0.1 along the shooter's forward axis; with force
            // 10 and a PowerBar value of 5 that is 5.
            poopRef.AddForce(transform.forward * force * GameManager.PoopShootForce * 0.1f, ForceMode.VelocityChange);

            poop.GetComponentInChildren<CameraArm>().pitch = startingAngle;
            poop.GetComponentInChildren<CameraArm>().yaw = cameraYaw;
            // Set last so later Space presses cannot spawn a second projectile.
            wasFired = true;
        }
    }
}
