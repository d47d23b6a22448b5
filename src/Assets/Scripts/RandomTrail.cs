/*
 * Moves this object through 20 random on-screen points, each reached over a random time. A fresh
 * random set is drawn every time a segment finishes.
 */
using UnityEngine;
using System;

public class TrailPoint{
	public Vector3 Position{get;set;}
	public float Time{get;set;}
}

[AddComponentMenu ("Test/Trail")]
public class RandomTrail : MonoBehaviour {


	int curIndex = 0;
	bool started = false;
	TrailPoint[] points;
	float timer;

	static TrailPoint[] GetPoints(){
		var points = new TrailPoint[20];
		for (int i = 0; i < points.Length; i++) {
			// A random pixel is converted to world space through the main camera, and z is then
			// fixed at -210.
			float randomX = UnityEngine.Screen.width * UnityEngine.Random.value;
			float randomY = UnityEngine.Screen.height * UnityEngine.Random.value;
			var randomScreen = UnityEngine.Camera.main.ScreenToWorldPoint (new Vector3 (randomX, randomY, 0));
			var randomPosition = new Vector3 (randomScreen.x, randomScreen.y, -110-100);
			// Segment time is uniform in [0, 20) seconds.
			var randomTime = 2 * 10 * UnityEngine.Random.value;
			points [i] = new TrailPoint () {
				Position = randomPosition,
				Time = randomTime
			};
		}
		return points;
	}

	void Start(){
		curIndex = 0;
		points = GetPoints ();
		timer = 0;
		started = true;
	}

	void Update(){
		if (started) {
			timer += Time.deltaTime;
			int nextIndex = curIndex == points.Length - 1 ? 0 : curIndex + 1;
			// Lerp clamps its fraction to 1, so any frame overshoot holds the object at the target
			// point.
			var randomVector = Vector3.Lerp (points [curIndex].Position, points [nextIndex].Position, timer / points [curIndex].Time);
			transform.localPosition = randomVector;

			if (timer >= points [curIndex].Time) {
				curIndex++;
				if (curIndex == points.Length) {
					curIndex = 0;
				}
				// The next segment starts from the new array, not from the point just reached.
				points = GetPoints ();
				timer = 0;
			}
		} 
	}
	
}
