using UnityEngine;

/// <summary>
/// Holds the view camera around the projectile; "Mouse X" turns yaw and "Mouse Y" pitch.
/// </summary>
public class CameraArm : MonoBehaviour
{
    public Camera viewCamera;
    public float pitch;
    public float yaw;

    private void LateUpdate()
    {
        yaw += ScreenInput.GetAxis("Mouse X");
        pitch -= ScreenInput.GetAxis("Mouse Y");
        transform.rotation = Quaternion.Euler(pitch, yaw, 0);
    }
}
