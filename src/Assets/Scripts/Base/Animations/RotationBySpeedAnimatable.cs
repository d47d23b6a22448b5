/*
 * Spins the transform about Z with constant angular acceleration for data.Time seconds. The angle
 * is in degrees, starting from 0.
 */
using UnityEngine;

public class RotationBySpeedAnimatable : MonoBehaviour {

	public class Data {
		public float StartSpeed;
		public float AngleAcceleration;
		public float Time;
	}
	private bool started;
	private float currentSpeed;
	private float currentAngle;
	private float timer;
	private Data data;

	public void Animate (Data data) {
		this.data = data;
		currentSpeed = data.StartSpeed;
		currentAngle = 0;
		timer = 0;
		started = true;
	}
	
	private void Update () {
		if (started)
		{
			// Speed is updated before the angle, so this frame's acceleration already affects this
			// frame's turn.
			currentSpeed += data.AngleAcceleration * Time.deltaTime;
			currentAngle += currentSpeed * Time.deltaTime;
			timer += Time.deltaTime;
			this.transform.localRotation = Quaternion.Euler (0, 0, currentAngle);
			// Stops updating and leaves the last angle in place.
			if (timer >= data.Time) {
				started = false;
			}
		}
	}
}
