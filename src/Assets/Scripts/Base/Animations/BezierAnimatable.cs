/*
 * Moves an object along a cubic Bezier curve over a given time, then runs an optional callback.
 * Animate(start, end, time, action) fixes the two control points and resets the timer. Update then
 * moves the object each frame until the time has passed.
 */
using UnityEngine;
using Veltafen;

[AddComponentMenu("Animation/Bezier Animatable")]
public class BezierAnimatable : MonoBehaviour, IAnimatable, ITemplateAnimatable<Vector3> {
	private Vector3 p0;
	private Vector3 p1;
	private Vector3 p2;
	private Vector3 p3;

	private float timer;
	private bool started;
	private float time;
	private System.Action completeAction;

	private float bezierKoef = 500;
	public float BezierKoef {
		get {return bezierKoef;}
		set {bezierKoef = value;}
	}

	#region ITemplateAnimatable implementation
	public void Animate (Vector3 start, Vector3 end, float time, System.Action completeAction) {
		started = true;
		this.completeAction = completeAction;
		this.time = time; 
		p0 = start;
		p3 = end;
		// Both control points lie 80% of the way along the line, pushed sideways in the XY plane
		// in opposite directions. For start (0,0,0), end (100,0,0) and a BezierKoef of 500, the
		// cross product gives (0,-1,0), so p1 = (80,-500,0) and p2 = (80,750,0). If start equals
		// end, the arrow is zero and the object stays put.
		var distance = (p3 - p0).magnitude; 
		var arrow = (p3 - p0).normalized;
		Vector3 middlePoint = Vector3.Cross(arrow, Vector3.forward);
		p1 = p0 + arrow * 0.8f*distance + middlePoint*BezierKoef; 
		p2 = p0 + arrow * 0.8f*distance - middlePoint*BezierKoef*1.5f;
		timer = 0;
	}
	#endregion
	#region IAnimatable implementation
	public void Animate () {
	}
	#endregion
	private void Update () {
		if (started)
		{
			timer += Time.deltaTime;
			float t = timer/time;
			// The callback runs on the frame t reaches 1, and no position is written that frame.
			if (t >=1) {
				started = false;
				if (completeAction != null)
				{
					completeAction();
				}
				return;
			}
			var Bezier = (1-t)*(1-t)*(1-t) * p0  + 3 * t * (1 - t)*(1 - t) * p1 +  3 * t * t * (1 - t) * p2 + t * t * t * p3;
			transform.localPosition = Bezier;
		}
	}

	private void OnDestroy (){
		
		Debug.Log ("OnDestroy BezierParticles");
		Veltafen.PrefabsHolder.UnloadBezierParticlesPrefab();
	}
}
