/*
 * Moves the local position from start to end over a given time, then calls an optional callback.
 */
using UnityEngine;
using System;

[AddComponentMenu ("Animation/Translate Animatable")]
public class TranslateAnimatable : MonoBehaviour, IAnimatable, ITemplateAnimatable<Vector3> {


	bool inAnimation = false;
	Vector3 start;
	Vector3 end;
	float time;
	Action completeAction;

	float timer;
	float nTimer;

	public void Animate (Vector3 start, Vector3 end, float time, Action completeAction)
	{
		this.start = start;
		this.end = end;
		this.time = time;
		this.completeAction = completeAction;

		timer = 0;
		nTimer = 0;
		inAnimation = true;
	}


	public void Animate ()
	{

	}

	void Update ()
	{

		if (inAnimation) {


			timer += Time.deltaTime;
			nTimer = timer / time;
			Vector3 value = Vector3.Lerp (start, end, nTimer);

			// On reaching or passing the full time, the object snaps exactly to end, stops
			// animating and calls the callback once. A time of zero finishes on the first Update.
			if (nTimer < 1) {
				transform.localPosition = value;
			} else {
				transform.localPosition = end;
				inAnimation = false;
				
				if (completeAction != null) {
					completeAction ();
				}
			}

		}
	}
}
