/*
 * Fades a renderer's material color with a legacy Animation clip, then runs an optional callback.
 * Animate(start, end, time, action) starts a coroutine that builds and plays the clip. The
 * no-argument Animate fades the current _Color to transparent over one second, keeping the RGB
 * values.
 */
using UnityEngine;
using System.Collections;

public class ColorAnimatable : MonoBehaviour, IAnimatable, ITemplateAnimatable<Color> {
	#region ITemplateAnimatable implementation

	public void Animate (Color start, Color end, float time, System.Action completeAction = null) {
		StartCoroutine(CorAnimate(start, end, time, completeAction));
	}
	#endregion
	#region IAnimatable implementation
	public void Animate () {
		var color = GetComponent<Renderer>().material.GetColor("_Color");
		var end = new Color(color.r, color.g, color.b, 0);
		Animate (color, end, 1, null);
	}
	#endregion

	private IEnumerator CorAnimate (Color start, Color end, float time, System.Action completeAction) {
		if (!GetComponent<Animation>())
		{
			gameObject.AddComponent<Animation>();
		}
		// Each call replaces any earlier clip with this name, so a second call restarts the fade
		// from its own start color.
		var oldClip = GetComponent<Animation>().GetClip ("ColorAnimatable");
		if (oldClip)
		{
			GetComponent<Animation>().RemoveClip(oldClip);
		}
		// Each channel changes linearly from its start value at 0 to its end value at time.
		var rCurve = AnimationCurve.Linear(0, start.r, time, end.r);
		var gCurve = AnimationCurve.Linear(0, start.g, time, end.g);
		var bCurve = AnimationCurve.Linear(0, start.b, time, end.b);
		var aCurve = AnimationCurve.Linear(0, start.a, time, end.a);

		var clip = new AnimationClip();
		clip.legacy = true;
		clip.SetCurve(string.Empty, typeof(Material), "_Color.r", rCurve);
		clip.SetCurve(string.Empty, typeof(Material), "_Color.g", gCurve);
		clip.SetCurve(string.Empty, typeof(Material), "_Color.b", bCurve);
		clip.SetCurve(string.Empty, typeof(Material), "_Color.a", aCurve);
		GetComponent<Animation>().AddClip(clip, "ColorAnimatable");
		GetComponent<Animation>().Play("ColorAnimatable");
		// The completion callback is timed with WaitForSeconds rather than by watching the clip.
		yield return new WaitForSeconds(time);
		if(completeAction != null)
			completeAction();
	}
}
