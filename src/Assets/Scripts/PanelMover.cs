/*
 * Slides the object's local position from a start point to a target over a set time, stepping each
 * FixedUpdate once MovePanel starts it, then calls an optional callback.
 */
using UnityEngine;

public class PanelMover : MonoBehaviour {
	
	private Vector3 endPos;
	private float time;
	private float end_time;
	private System.Action endAction;
	private bool move;
	
	public void MovePanel(Vector3 startMovePos, Vector3 endMovePos, float moveTime, System.Action action = null)
	{
		transform.localPosition = startMovePos;
		end_time = moveTime;
		endAction = action;
		endPos = endMovePos;
		move = true;
	}
	
	void FixedUpdate()
	{
		if(move)
		{
			end_time -= Time.deltaTime;
			// Under one millisecond left counts as finished, so the division below never uses a
			// near-zero time.
			if((int)(end_time * 1000) <= 0)
			{
				end_time = -55;
			}

			if(end_time > 0)
			{
				// Each step covers the remaining distance over the remaining time: 2 units left
				// with 0.5 s gives 4 units per second.
				transform.localPosition += (endPos - transform.localPosition) / end_time * Time.deltaTime;
			}
			else
			{

				move = false;
				time = 0;
				if(endAction != null)
				{
					endAction();
				}
			}

		}
	}
}
