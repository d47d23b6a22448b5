/*
 * Moves the transform's local position around a closed loop of points. Segment i runs from
 * positions[i] to the next point over times[i] seconds, and the last segment leads back to
 * positions[0]. Animate starts or restarts the motion, and Update advances it each frame.
 */
using UnityEngine;

[AddComponentMenu("Game/Animation/Loop By Path Animatable")]
public class LoopByPathAnimatable : MonoBehaviour {
	private Vector3[] positions;
	private float[] times;
	private float speed;
	private bool started;
	private int currentPointIndex;
	private float timer;

	private int GetCurrentIndex()
	{
		return currentPointIndex;
	}

	public Vector3 GetCurPosition()
	{
		return positions[GetCurrentIndex()];
	}

	public Vector3 GetNextPosition()
	{
		return positions[GetNextIndex()];
	}

	/// <summary>
	/// Wraps to 0 after the last point, matching the closing segment Update plays.
	/// </summary>
	private int GetNextIndex()
	{
		if(currentPointIndex != positions.Length-1)
		{
			return currentPointIndex + 1;
		}
		else
		{
			return 0;
		}
	}
	public void Animate (Vector3[] positions, float[] times) {
		this.positions = positions;
		// Keeps the current index when a new path is passed, unless it falls outside the new
		// array; times needs an entry for every point.
		if (currentPointIndex >= positions.Length) {
			currentPointIndex = 0;
		}
		this.timer = 0;
		this.times = times;
		started = true;
	}
	
	private void Update () {
		if (started) {
			timer += Time.deltaTime;
			// Progress through the current segment; with times[i] 2 and timer 0.5 the position is
			// a quarter of the way along.
			float delta = timer / times[currentPointIndex];
			// если не дошли до конечного положения
			if (currentPointIndex != positions.Length - 1)
			{
				if (delta < 1)
				{
					Vector3 pos = Vector3.Lerp (positions[currentPointIndex], positions[currentPointIndex+1], delta);
					transform.localPosition = pos;
				}
				else
				{
					// текущая точка - следующая
					currentPointIndex++;
					// ставим у трансформа ее позицию
					transform.localPosition = positions[currentPointIndex];
					// сбрасываем таймер
					timer = 0;
				}
			}
			else
			{
				if (delta < 1)
				{
					Vector3 pos = Vector3.Lerp (positions[currentPointIndex], positions[0], delta);
					transform.localPosition = pos;
				}
				else
				{
					// начинаем с начала
					currentPointIndex = 0;
					// ставим у трансформа ее позицию
					transform.localPosition = positions[currentPointIndex];
					// сбрасываем таймер
					timer = 0;
				}
			}
		}
	}
}
