/*
 * Counts taps that miss every searchable object. Every miss plays a sound. After five misses
 * within three seconds, it opens the search penalty panel, but only once the tutorial manual is
 * complete. The count is kept only when a sound manager exists.
 */
using UnityEngine;

namespace Veltafen
{
    [AddComponentMenu("Search/Object Miss Collider"), RequireComponent(typeof(InputHandler))]
    public class ObjectMissCollider : MonoBehaviour
	{
		private int clickCounter;
		private float firstTime;
		private float secondTime;
		
		private void Start()
		{
			this.GetComponent<InputHandler>().RegisterAction((pos) => OnTouch(pos));
		}
		
		private void Update()
		{
			
		}
		
		private void OnTouch(Vector2 pos)
		{
			if (Game.GetWindowState().ExistWindows() == false)
			{
				// A tap counts as a miss when no window is open, the pinch camera ray hits this
				// collider and the main camera ray hits nothing.
				if (SceneUtils.PinchCameraRaycastName(pos) == name &&
					string.IsNullOrEmpty(SceneUtils.MainCameraRaycastName(pos)))
				{
					// Only single-finger taps count, so pinch gestures are not penalized.
					if (Input.touchCount == 1)
					{
						// Taps that end a camera drag are not counted.
						if (PinchManager.GetSingleton(false).Moved == false)
						{
							Debug.Log("Penalti");

					        if (SoundManager.GetSingleton(false))
					        {
						        SoundManager.GetSingleton(false).PlayObjectMiss();
						
						        this.clickCounter++;
								
						        if (this.clickCounter == 1)
						        {
							        // The window is measured from the first miss of each group of
							        // five.
							        this.firstTime = Time.time;
						        }
						
						        if (this.clickCounter == 5)
						        {
							        this.secondTime = Time.time;
							        
							        // Example: a first miss at 10.0 s and a fifth at 12.5 s are
							        // 2.5 s apart, so the count restarts and the panel may open. A
							        // fifth miss at 14.0 s instead resets the count with no
							        // penalty.
							        if (Mathf.Abs(this.secondTime - this.firstTime) <= 3.0f)
							        {
								        this.firstTime = -100;
								        this.secondTime = 100;
								        this.clickCounter = 0;
								        
								        if (Game.GetManualManager().IsManualCompleted() == true)
								        {
		                                    SearchPenaltyPanel.Create();
								        }
							        }
							        else
							        {
							       	    this.clickCounter = 0;
							        }
						        }
					        }
						}
					}
				}
			}
		}
	}
}
