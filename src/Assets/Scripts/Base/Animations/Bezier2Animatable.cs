/*
 * Moves an object along a quadratic Bezier curve for a set time, and builds a random curve for a
 * searchable object. A caller gets a Data from GetSearchableObjectData or builds one itself, then
 * passes it to Animate. Animate resets the timer, and each Update moves the object a step along
 * the curve until the time runs out.
 */
using System;
using System.Xml.XPath;
using UnityEngine;

public class Bezier2Animatable : MonoBehaviour {
	public class Data {
		public Vector3 start;
		public Vector3 end;
		public Vector3 mid;
		public float time;
	}

	private Data data;	
	private float timer;
	private bool started;

	public void Animate (Data data) {
		this.data = data;
		timer = 0;
		started = true;
	}

	private void Update () {
		if (started) {
			timer += Time.deltaTime;
			// This is the normalized progress. If time is zero, a becomes infinite and the
			// animation stops on the first frame without moving the object.
			float a = timer / data.time;
			if (a >= 1) {
				started = false;
			} else {
				// This is the quadratic Bezier formula. On the frame where a reaches 1, no
				// position is written.
				transform.localPosition = (1 - a) * (1 - a) * data.start + 2 * a * (1 - a) * data.mid + a * a * data.end;
			}
		}
	}

	/// <summary>
	/// The end point drops 300 units and lies 300 to 600 units across, towards x = 0. For example,
	/// start (100,0,0) with a random value of 0.5 gives an end of (-350,-300,0).
	/// </summary>
	public static Data GetSearchableObjectData (float time, Vector3 start) {
		float x = 0;
		float y = 0;
		float z = 0;
		if (start.x < 0) {
			x = start.x + 300 * (UnityEngine.Random.value + 1);
		}else if (start.x >= 0) {
			x = start.x - 300 * (UnityEngine.Random.value + 1);
		}
		y = start.y - 300;
		z = start.z;
		Vector3 end = new Vector3(x, y, z);
		// The control point is where the perpendicular bisector of start and end crosses the line
		// y = start.y. Tracing the example: k1 = 0.667, k = -1.5, mid = (-125,-150), b = -337.5
		// and ycentr = -225, so mid = (-225,0,0).
		float k1 = (end.y - start.y)/(end.x - start.x);
		float k = - 1/ k1;
		float midx = (start.x + end.x) / 2;
		float midy = (start.y + end.y) / 2;
		float b = midy - k*midx;
		float ycentr = (start.y - b)/k;
		Vector3 mid = new Vector3(ycentr, start.y, start.z);
		Data data = new Data(){ start = start, mid = mid, end = end, time = time};
		return data;
	}
}
