/*
 * Turns a single-finger touch, or a left mouse release while no touches exist, into a tap message
 * sent through MessageSender. A touch counts as a tap only if it ends less than maxTapDistance
 * pixels from where it began and sooner than maxTapDuration seconds after. While inputLocked is
 * set, taps are still detected but not sent.
 */
using UnityEngine;

namespace Veltafen {
	[AddComponentMenu ( "Input/Input Manager")]
	public class InputManager : Singleton<InputManager>
	{
		private bool touchStarted;
		private float touchTimer;
		
		private bool inputLocked = false;
		
		private float maxTapDistance = 50;
		private float maxTapDuration = 0.5f;
		
		private Vector2 startTouchPosition = Vector2.zero;
		private Vector2 endTouchPosition = Vector2.zero;
		
		void Update () {
			// this block for debug in editor
			if (Input.touchCount == 0 && Input.GetMouseButtonUp(0)) {
				if(! inputLocked)
				MessageSender.SendOnTapMessage(Input.mousePosition);
				// Returning here skips touch tracking for this frame.
				return;
			}
			
			// The timer advances before the touch is read, so the frame in which the touch ends
			// counts its own deltaTime.
			if(touchStarted)
				touchTimer += Time.deltaTime;
			
			if (Input.touchCount > 0) {
				var touch = Input.GetTouch(0);
				if (!touchStarted && touch.phase == TouchPhase.Began) {
					touchStarted  = true;
					startTouchPosition = touch.position;
					touchTimer = 0;
					return;
				}
				if (touchStarted) {
					if (touch.phase == TouchPhase.Ended)
                    {
                        touchStarted = false;
                        endTouchPosition = touch.position;
                        // A touch that moves 30 pixels in 0.4 s is a tap; one that moves 60
                        // pixels, or lasts 0.6 s, is not.
                        if (Vector2.Distance(endTouchPosition, startTouchPosition) < maxTapDistance && touchTimer < maxTapDuration)
                        {
                            if (!inputLocked)
                            {
                                MessageSender.SendOnTapMessage(touch.position);
                            }
							touchTimer = 0;
                        }
                    }
					if (touch.phase == TouchPhase.Canceled)
					{
						touchStarted = false;
						touchTimer = 0;
					}
				}
			}
		}

		void OnApplicationFocus(bool focus) {
		}
	}
}
