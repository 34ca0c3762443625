using UnityEngine;

/// <summary>
/// The fired projectile: its rigidbody carries the launch, and the steering axes push it in the
/// direction the camera arm faces.
/// </summary>
public class Poop2 : MonoBehaviour
{
    public CameraArm cameraArm;
    private float steerForce = 5f;

    public Vector3 Velocity
    {
        get { return GetComponent<Rigidbody>().velocity; }
    }

    public void AddForce(Vector3 force, ForceMode mode)
    {
        GetComponent<Rigidbody>().AddForce(force, mode);
    }

    private void FixedUpdate()
    {
        Vector3 input = new Vector3(ScreenInput.GetAxis("Horizontal"), 0, ScreenInput.GetAxis("Vertical"));
        AddForce(Quaternion.Euler(0, cameraArm.yaw, 0) * input * steerForce, ForceMode.Acceleration);
    }
}
