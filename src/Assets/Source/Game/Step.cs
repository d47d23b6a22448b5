/*
 * Turns a sprite to point from one point toward another, then fades it out over a given time with
 * a legacy animation clip built at runtime.
 */
using UnityEngine;
using System.Collections;

namespace Veltafen
{
public class Step : MonoBehaviour {
	private float curAngle;
	
	public void StartStep(Vector3 startPoint, Vector3 endPoint, float time)
	{
		float angle = GetAngle(startPoint, endPoint);
		transform.localRotation = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);
		StartCoroutine(CorStartAnimation(time));
	}
	
	/// <summary>
	/// Returns the direction angle in radians, from 0 up to 2π. Acos gives 0 to π, and for negative
	/// y the result becomes 2π minus that. For example, (0,0) to (0,-1) gives 2π − π/2 = 3π/2,
	/// which is 270°. Coinciding points divide by zero, every test fails on NaN and the last return
	/// gives NaN.
	/// </summary>
	float GetAngle(Vector3 startPoint, Vector3 endPoint)
	{
		float xv = endPoint.x - startPoint.x;
		float yv = endPoint.y - startPoint.y;
		
		float distance = Mathf.Sqrt(xv*xv+yv*yv);
		float x = xv / distance;
		float y = yv / distance;
		
		if(x >= 0 && y >= 0) return Mathf.Acos(x);
		if(x < 0 && y >= 0) return Mathf.Acos(x);
		if(x < 0 && y < 0) return 2 * Mathf.PI - Mathf.Abs(Mathf.Acos(x));;
		if(x >= 0 && y < 0) return 2 * Mathf.PI - Mathf.Abs(Mathf.Acos(x));
		return Mathf.Acos(x);
	}
	
	IEnumerator CorStartAnimation(float time)
	{
        if (!GetComponent<Animation>()) gameObject.AddComponent<Animation>();
        // Any earlier Step clip is removed, so each call plays a newly built clip for the new
        // time; only alpha changes, falling to 0.
        AnimationClip oldClip = GetComponent<Animation>().GetClip("Step");
        if (oldClip) GetComponent<Animation>().RemoveClip(oldClip);

        Color startColor = GetComponent<Renderer>().material.GetColor("_Color");
		AnimationCurve rc = AnimationCurve.Linear(0f, startColor.r, time, startColor.r);
		AnimationCurve gc = AnimationCurve.Linear(0f, startColor.g, time, startColor.g);
		AnimationCurve bc = AnimationCurve.Linear(0f, startColor.b, time, startColor.b);
		AnimationCurve ac = AnimationCurve.Linear(0f, startColor.a, time, 0f);
		
		AnimationClip clip = new AnimationClip();
		clip.legacy = true;
		clip.SetCurves(typeof(Material), 
			new string[]{"_Color.r", "_Color.g", "_Color.b", "_Color.a"}, 
			new AnimationCurve[]{rc, gc, bc, ac});
        GetComponent<Animation>().AddClip(clip, "Step");
        GetComponent<Animation>().Play("Step");
		yield return new WaitForSeconds(time);
	}
}
}
