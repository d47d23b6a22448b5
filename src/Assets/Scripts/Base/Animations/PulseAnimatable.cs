/*
 * Pulses an object's scale from a start value to an end value and back, using a legacy Animation
 * clip, then runs an optional callback. Animate(start, end, time, action) starts a coroutine that
 * rebuilds the clip under a fixed name and plays it. The no-argument Animate doubles the current
 * scale and returns to it, taking one second each way.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Animation/Pulse Animatable")]
public class PulseAnimatable : MonoBehaviour, IAnimatable, IPulseAnimatable {
	#region IPulseAnimatable implementation
	public void Animate (Vector3 startScale, Vector3 endScale, float time, System.Action completeAction) {
		StartCoroutine(CorAnimate(startScale, endScale, time, completeAction));

	}
	#endregion
	private IEnumerator CorAnimate (Vector3 startScale, Vector3 endScale, float time, System.Action completeAction) {
		if (!GetComponent<Animation>()) {
			gameObject.AddComponent<Animation>();
		}
		// This replaces any earlier pulse clip, so a new call restarts the pulse.
		var oldClip = GetComponent<Animation>().GetClip("PulseAnimatable");
		if (oldClip) {
			GetComponent<Animation>().RemoveClip (oldClip);
		}
		// The time value is the length of one leg, so the whole pulse takes 2 × time. With time 1,
		// the scale reaches end at 1 s and is back at start at 2 s.
		var xFrames = new Keyframe[]{ new Keyframe(0,startScale.x), new Keyframe(time, endScale.x), new Keyframe(2*time, startScale.x)};
		var yFrames = new Keyframe[]{ new Keyframe(0,startScale.y), new Keyframe(time, endScale.y), new Keyframe(2*time, startScale.y)};
		var zFrames = new Keyframe[]{ new Keyframe(0,startScale.z), new Keyframe(time, endScale.z), new Keyframe(2*time, startScale.z)};
		var xCurve = new AnimationCurve(xFrames);
		var yCurve = new AnimationCurve(yFrames);
		var zCurve = new AnimationCurve(zFrames);
		var clip = new AnimationClip();
		clip.legacy = true;
		clip.SetCurve(string.Empty, typeof(Transform), "localScale.x", xCurve);
		clip.SetCurve(string.Empty, typeof(Transform), "localScale.y", yCurve);
		clip.SetCurve(string.Empty, typeof(Transform), "localScale.z", zCurve);
		GetComponent<Animation>().AddClip(clip, "PulseAnimatable");
		GetComponent<Animation>().Play("PulseAnimatable");
		// The callback waits for both legs to finish.
		yield return new WaitForSeconds(2*time);
		if(completeAction != null)
			completeAction();
	}
	
	#region IAnimatable implementation
	public void Animate () {
		// Starts from the current scale, so calling this while a pulse is running takes the
		// mid-pulse scale as its base.
		Animate (transform.localScale, 2*transform.localScale, 1, null);
	}
	#endregion
}
