/*
 * Rotates an object from one local rotation to another over a set time, using Quaternion.Lerp in
 * Update, then runs an optional callback. The no-argument Animate turns it from its current
 * rotation to 180 degrees about X in one second.
 */
using UnityEngine;

public class RotationAnimatable : MonoBehaviour, IAnimatable, ITemplateAnimatable<Quaternion> {
	private bool inAnimation;
	private Quaternion start;
	private Quaternion end;
	private float time;
	private System.Action completeAction;
	private float timer;
	private float nTimer;

	#region ITemplateAnimatable implementation
	/// <summary>
	/// A new call overwrites any running rotation and starts again from the given start.
	/// </summary>
	public void Animate (Quaternion start, Quaternion end, float time, System.Action completeAction) {
		this.start = start;
		this.end = end;
		this.time = time;
		this.completeAction = completeAction;
		timer = 0;
		nTimer = 0;
		inAnimation = true;
	}
	#endregion
	#region IAnimatable implementation
	public void Animate () {
		Animate (transform.localRotation, Quaternion.Euler (180, 0, 0), 1, null);
	}
	#endregion
	
	private void Update () {
		if (inAnimation)
		{
			timer += Time.deltaTime;
			// If time is zero, nTimer becomes infinite and the else branch finishes on the first
			// frame.
			nTimer = timer/time ;
			Quaternion q = Quaternion.Lerp(start, end, nTimer);
			if (nTimer < 1) {
				transform.localRotation = q;
			}
			else
			{
				inAnimation = false;
				// Snaps to the exact end rotation, so the final frame does not stop short of it.
				transform.localRotation = end;
				if (completeAction != null)
				{
					completeAction ();
				}
			}
		}
	}
}
