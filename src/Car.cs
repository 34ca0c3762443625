/*
 * Drives a wheeled vehicle toward a target transform. FixedUpdate applies motor torque from a
 * speed-based power curve, spins the visual wheels, and steers the front wheels toward the target
 * within maxSteerAngle. Once a Poop contact hits it or its rider becomes a ragdoll, swerve latches
 * on, torque is multiplied tenfold, and steering switches to a swerve heading. The car registers
 * with the VehicleSwitcher trigger that is its target, deactivates below GameManager.KillZ, and
 * Launch throws its rider off after a short delay.
 */
using UnityEngine;
using System.Collections;

public class Car : MonoBehaviour {
	public Rigidbody refRigidbody;
	public WheelCollider[] powerWheels;
	public Transform[] visualWheels;
	public WheelCollider frontRightWheel;
	public WheelCollider frontLeftWheel;
	public Transform target;
	public Transform forwardVector;
	public float maxSpeed = 5;
	public float torque = 5;
	/// <summary>
	/// The default curve gives full torque at speed ratio 0 and none at ratio 1; half of maxSpeed
	/// gives half of torque.
	/// </summary>
	public AnimationCurve powerCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
	public float maxSteerAngle = 10;
	public float currentSpeed;
	public bool swerve;
	public float wheelSpinSpeed = 300;
	public float swerveAngle = 30;
	public Transform centerOfMass;
	public Person2 rider;


	// Use this for initialization
	void Start () {
		if (centerOfMass != null) {
			refRigidbody.centerOfMass = centerOfMass.transform.localPosition;
		}

	}

	public void Launch()
	{
		if (rider != null) {
			StartCoroutine ("Fling");
		}
	}

	public IEnumerator Fling()
	{
		// The rider is checked again after the 0.3 s wait because the field may have changed
		// during it.
		yield return new WaitForSeconds (0.3f);
		if (rider != null) {
			rider.transform.parent = null;
			rider.HitByPoop (true);
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint contact in collision.contacts) {
			// Only the first Poop contact while not swerving counts. The break stops the loop
			// there, so the rider is hit once for that collision.
			if (contact.otherCollider.tag == "Poop" && !swerve) {
				swerve = true;
				if (rider != null) {
					rider.HitByPoop (true);
				}

				break;
			}
		}

	}

	void OnTriggerEnter(Collider other)
	{
		// The car registers only with the switcher that is its own target.
		if (other.tag == "VehicleSwitcher" && other.transform == target) {
			other.GetComponent<VehicleSwitcher> ().AddVehicle (this.gameObject);
		}
	}

	void Update () {
		if (transform.position.y < GameManager.KillZ) {
			this.gameObject.SetActive (false);
		}	
	}
	float GetPower()
	{
		// The speed ratio is clamped to 0..1. For example, speed 7 with maxSpeed 5 evaluates the
		// curve at 1, giving zero torque.
		float v = Mathf.Clamp(refRigidbody.velocity.magnitude/maxSpeed, 0, 1);
		return powerCurve.Evaluate(v)* torque;
	}
	void FixedUpdate () {
		Vector3 velocityWithoutY = refRigidbody.velocity;
		velocityWithoutY.y = 0;
		currentSpeed = velocityWithoutY.magnitude;
		if (rider != null) {
			if (rider.isRagDoll) {
				// Swerve is latched and never cleared here, so one ragdoll moment keeps the car
				// swerving.
				swerve = true;
			}
		}
		foreach (WheelCollider wheel in powerWheels)
		{
			// calculate power
			if (currentSpeed < maxSpeed)
			{
				if (!swerve) {
					wheel.motorTorque = GetPower ();
				} else {
					// Swerving keeps the curve but multiplies its torque by 10.
					wheel.motorTorque = GetPower ()*10;
				}
			} else
			{
				// The cap compares horizontal speed, while GetPower uses the full 3D velocity.
				wheel.motorTorque = 0;
			}
		}

		// rotate the wheels
		foreach (Transform wheel in visualWheels)
		{
			wheel.Rotate(Vector3.right, wheelSpinSpeed * Time.deltaTime, Space.Self);
		}
		if (target != null) {
			Vector3 localTargetPos = Vector3.zero;
			if (forwardVector == null) {			
				localTargetPos = transform.InverseTransformPoint(target.position);
			} else {				
				localTargetPos = forwardVector.InverseTransformPoint(target.position);
			}
			// ignore vertical offset
			localTargetPos.y = 0;
			// Atan2(z, x) is 90 degrees for a target straight ahead, so subtracting 90 and
			// negating gives 0 ahead and positive to the right. For example, a local offset of (1,
			// 0, 1) gives 45 before clamping.
			float targetAngle = -(Mathf.Atan2(localTargetPos.z, localTargetPos.x) * Mathf.Rad2Deg - 90);
			targetAngle = Mathf.Clamp(targetAngle, -maxSteerAngle, maxSteerAngle);
			if (!swerve) {
				frontRightWheel.steerAngle = targetAngle;
				frontLeftWheel.steerAngle = targetAngle;
			} else {
				Transform heading = forwardVector == null ? transform : forwardVector;
				Vector3 forward = heading.forward;
				forward.y = 0;
				// The angle between the flat heading and world +Z is signed by which side of the
				// heading a far point on world +Z falls. For example, 40 degrees off with
				// swerveAngle 30 clamps to a magnitude of 30.
				float targetSwerveAngle = Vector3.Angle (forward, Vector3.forward);
				targetSwerveAngle *= -Mathf.Sign (heading.InverseTransformPoint (Vector3.forward * 10000).x);

				targetSwerveAngle = Mathf.Clamp(targetSwerveAngle, -swerveAngle, swerveAngle);
				frontRightWheel.steerAngle = targetSwerveAngle;
				frontLeftWheel.steerAngle = targetSwerveAngle;
			}
		} else {
			// Without a target, a swerving car locks both front wheels at +swerveAngle; a car that
			// isn't swerving keeps its last steer angle.
			if (swerve) {
				frontRightWheel.steerAngle = swerveAngle;
				frontLeftWheel.steerAngle = swerveAngle;
			}

		}
	}
}
