/*
 * Moves its object from p0 to p2 along a curve pulled by p1 over a given time, then snaps to p2
 * and runs an optional callback.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

public class AlchemyBezie : MonoBehaviour {
	private float timer = 0.0f;
	private Vector3 p0;
	private Vector3 p1;
	private Vector3 p2;
	private float duration;
	private bool started = false;
	private Action completeAction;

	public void StartMoving(Vector3 p0, Vector3 p1, Vector3 p2, float time, Action action) {
		this.p0 = p0;
		this.p1 = p1;
		this.p2 = p2;
		print("start anim with: " + p0 + " and " + p1 + " and " + p2);
		this.duration = time;
		this.completeAction = action;
		transform.localPosition = p0;
		timer = 0;
		started = true;
	}

	void Update() {
		if (started) {
			timer += Time.deltaTime;
			float t = timer / duration;
			// Weights are (1-t)², t(1-t) and t², so t = 0 puts the object on p0. On the last frame
			// t can pass 1, which the snap below corrects.
			transform.localPosition = (1.0F - t) * (1.0F - t) * p0 + t * (1.0F - t) * p1 + t * t * p2;
			if (t >= 1) {
				// started is cleared before the callback, so a callback that calls StartMoving
				// again, as the combine animation does, begins a new move instead of being
				// stopped.
				started = false;
				timer = 0;
				transform.localPosition = p2;
				if (completeAction != null) {
					completeAction();
				}
			}
		}
	}
}
