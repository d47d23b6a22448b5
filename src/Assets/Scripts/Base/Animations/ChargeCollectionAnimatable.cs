/*
 * Plays a scale "pop" on an object through a legacy Animation clip, then runs an optional callback
 * once the time is up. Each call rebuilds the clip under a fixed name, replacing the one from an
 * earlier call. The no-argument Animate plays the pop in place, starting and ending at the current
 * scale over 0.7 seconds.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Animation/Charge Collection Animatable")]
public class ChargeCollectionAnimatable : MonoBehaviour, IAnimatable, ITemplateAnimatable<Vector3> {
	#region ITemplateAnimatable implementation
	public void Animate (Vector3 start, Vector3 end, float time, System.Action completeAction) {
		StartCoroutine(CorAnimate(start, end, time, completeAction));
	}
	#endregion
	#region IAnimatable implementation
	public void Animate () {
		Animate (transform.localScale, transform.localScale, 0.7f, null);
	}
	#endregion
	private IEnumerator CorAnimate (Vector3 start, Vector3 end, float time, System.Action completeAction) {
		// X and Y grow to 1.5 times the start at 16% of the time and shrink to 0.25 times at 32%.
		// They then settle on the end value. With a time of 0.7, the peak is at 0.112 s and the
		// dip at 0.224 s. Z is left unchanged until the final keyframe.
		var xFrames = new Keyframe[]{ new Keyframe(0,start.x), new Keyframe(0.16f*time, start.x*1.5f), new Keyframe(0.32f*time, start.x*0.25f), new Keyframe(time,end.x)};
		var yFrames = new Keyframe[]{ new Keyframe(0,start.y), new Keyframe(0.16f*time, start.y*1.5f), new Keyframe(0.32f*time, start.y*0.25f), new Keyframe(time,end.y)};
		var zFrames = new Keyframe[]{ new Keyframe(0,start.z), new Keyframe(0.16f*time, start.z), new Keyframe(0.32f*time, start.z), new Keyframe(time, end.z)};
		if (!GetComponent<Animation>()) {
			gameObject.AddComponent<Animation>();
		}
		// The old clip with the same name is removed before the new one is added, so each call
		// replaces it.
		var oldClip = GetComponent<Animation>().GetClip("ChargeCollectionAnimatable");
		if (oldClip) {
			GetComponent<Animation>().RemoveClip(oldClip);
		}
		var xCurve = new AnimationCurve(xFrames);
		var yCurve = new AnimationCurve(yFrames);
		var zCurve = new AnimationCurve(zFrames);
		var nClip = new AnimationClip();
		nClip.legacy = true;
		nClip.SetCurve(string.Empty, typeof(Transform), "localScale.x", xCurve);
		nClip.SetCurve(string.Empty, typeof(Transform), "localScale.y", yCurve);
		nClip.SetCurve(string.Empty, typeof(Transform), "localScale.z", zCurve);
		GetComponent<Animation>().AddClip(nClip, "ChargeCollectionAnimatable");
		GetComponent<Animation>().Play("ChargeCollectionAnimatable");
		// The callback waits for the clip length by time and does not watch the Animation
		// component.
		yield return new WaitForSeconds(time);
		if (completeAction != null) {
			completeAction();
		}
	}
}
