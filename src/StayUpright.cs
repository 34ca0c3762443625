/*
 * Each physics step, turns the referenced rigidbody back toward upright about its local forward
 * axis, with torque proportional to the sideways lean.
 */
using UnityEngine;

public class StayUpright : MonoBehaviour {
    public Rigidbody refRigidbody;
    public float force = 1000f;
    public float threshold = 0.1f;

    void Start() {
    }

    void FixedUpdate() {
        // Local sideways offset of a point one world unit above; e.g. local x 0.2 gives -0.2, so
        // torque -200 at force 1000.
        var angle = -transform.InverseTransformPoint(transform.position + Vector3.up).x;

        // Offsets smaller than threshold apply no torque, leaving a dead zone around upright.
        if (Mathf.Abs(angle) >= threshold) {
            refRigidbody.AddRelativeTorque(Vector3.forward * angle * force);
        }
    }
}
