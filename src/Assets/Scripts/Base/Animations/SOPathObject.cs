/*
 * Moves an object from one local position to another along a random cubic Bezier curve, then runs
 * an optional callback. Move places the object at start and calls ComputeP1P2 to pick the control
 * points. Update then advances along the curve each frame until the time is up.
 */
using UnityEngine;
using Veltafen;


public class SOPathObject : MonoBehaviour {
	private Vector3 start;
	private Vector3 end;
	private Vector3 P1;
	private Vector3 P2;
	private float time;
	private System.Action completeAction;
	private float t;
	private bool moving;

	public void Move (Vector3 start, Vector3 end, float time, 
	                  System.Action completeAction = null) {
		this.start = start;
		this.end = end;
		this.time = time; 
		this.completeAction = completeAction;
		// The object jumps to start at once, so the curve does not begin from wherever it was
		// before.
		transform.localPosition = start;
		t = 0;
		ComputeP1P2();
		moving = true; 
	} 

	public void ComputeP1P2()	{
		// The sign is random, so P1 may lie to either side of start, 400 to 500 units across and
		// 500 above.
		float dx = Mathf.Sign(Utils.RandBetween (-1.0f, 1.0f))*Utils.RandBetween(400.0f, 500.0f);
		float dy = Utils.RandBetween(500.0f, 500.0f);
		P1 = start + new Vector3(dx, dy, 0);
		// This sign is the opposite of dx, so P2 lies on the other side of start from P1, shifted
		// 100 units down.
		float sgnDx = -Mathf.Sign (dx);
		dx = sgnDx*Mathf.Abs(Utils.RandBetween(400.0f, 400.0f));
		P2 = start + new Vector3(dx,-100.0f, 0);
	}

	private void Update () {
		// расчитываем позицию
		if (moving) {
			t += Time.deltaTime;
			float tt = t / time;

			Vector3 pos = (1-tt)*(1-tt)*(1-tt)*start + 
				3.0f*tt*(1-tt)*(1-tt)*P1 +
					3.0f*tt*tt*(1-tt)*P2 +
					tt*tt*tt*end;
			transform.localPosition = pos;

			// On the last frame, tt can be past 1, so the position is snapped to end before the
			// callback runs.
			if (tt >= 1.0f) {
				moving = false;
				transform.localPosition = end;
				if (completeAction != null)
					completeAction();
			}
		}
	}
}
