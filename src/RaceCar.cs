using UnityEngine;

/// <summary>
/// Drives the car: each physics step accelerates it along its forward direction by a (units per
/// second squared) up to topSpeedSecond, and shows its speed in whole km/h.
/// </summary>
public class RaceCar : MonoBehaviour {
	public float topSpeedSecond = 13.5f;
	public float a;
	public int instantSpeed;
	public int showInstantSpeed;

	public float topSpeedHour {
		get { return topSpeedSecond * 3.6f; }
	}

	void FixedUpdate () {
		Rigidbody body = GetComponent<Rigidbody>();
		Vector3 v = body.velocity + transform.TransformDirection(Vector3.forward) * (a * Time.deltaTime);
		if (v.magnitude > topSpeedSecond) {
			v = v.normalized * topSpeedSecond;
		}
		body.velocity = v;
		instantSpeed = showInstantSpeed = (int)(v.magnitude * 3.6f);
	}
}
