/*
 * Endlessly moves the object along Bezier paths between random points. Every 3 seconds, once the
 * previous move has finished, it picks two points and animates between them over 2 seconds.
 */
using UnityEngine;
using System.Collections;

public class TestParticleSystem : MonoBehaviour 
{
	private bool starteMove = false;
	
	private void Start()
	{
		gameObject.AddComponent<BezierAnimatable>();
		StartCoroutine(CorMove());
	}
	
	private IEnumerator CorMove()
	{
		while(true) 
		{			
			yield return new WaitForSeconds(3);
			
			// starteMove is cleared only by the Animate completion callback, so this loop waits
			// until the current move ends.
			while(this.starteMove)
			{
				yield return new WaitForSeconds(0.5f);
			}
			
			// Random.value is in [0,1], so x lands in [-1024,1024] and y in [-768,768].
			float x1 = UnityEngine.Random.value * 2048 - 1024;
			float y1 = UnityEngine.Random.value * 1536 - 768;
			
			float x2 = UnityEngine.Random.value * 2048 - 1024;
			float y2 = UnityEngine.Random.value * 1536 - 768;
			
			Vector3 p1 = new Vector3(x1, y1, -20);
			Vector3 p2 = new Vector3(x2, y2, -20);
			
			this.starteMove = true;			
			GetComponent<BezierAnimatable>().Animate(p1, p2, 2, 
				delegate { this.starteMove = false; });
		}
	}
}
