/*
 * Runs a tappable reward drop: Drop gives the object a unique name, a collider, a touch handler
 * and an arc flight, and starts a five-second wait when the flight ends. The reward is handed out
 * once, by whichever comes first, a tap on this object or the end of the wait. The shared
 * giveCompleted flag keeps the second path from paying again. The object then slides to OUT_POS
 * over two seconds and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System;
namespace Veltafen {

	[RequireComponent(typeof(InputHandler))]
	public class DropObject : MonoBehaviour {

		private Vector3 OUT_POS = new Vector3(1200f, 750f, -50f);
		private bool giveCompleted;
		private Reward reward;
	
		public void Drop(Vector3 start, Vector3 end, float time, Reward reward) {
			this.reward = reward;
			// A GUID suffix makes the name unique, so OnTouch's raycast name check matches only
			// this instance.
			name += Guid.NewGuid().ToString();
			BoxCollider collider = GetComponent<BoxCollider>();
			if( ! (bool)collider ) {
				collider = gameObject.AddComponent<BoxCollider>();		
			}
			SpriteBase sprite = GetComponent<SpriteBase>();
			// The hit box is twice the sprite's width and height, with zero depth.
			collider.size = new Vector3(sprite.width * 2, sprite.height * 2, 0);
		
			InputHandler input = GetComponent<InputHandler>();
			if( ! (bool)input ) {
				input = gameObject.AddComponent<InputHandler>();	
			}
			input.RegisterAction (OnTouch);	
		
			ArcAnimatable animatable = GetComponent<ArcAnimatable>();
			if( ! (bool)animatable ) {
				animatable = gameObject.AddComponent<ArcAnimatable>();	
			}
			// The wait starts only once the arc animation reports completion.
			animatable.Animate(start, end, time, () => StartCoroutine(CorWaiting()));
		}
	
		private void MoveOut () {
			TranslateAnimatable animatable = GetComponent<TranslateAnimatable>();
			if( ! (bool)animatable ) {
				animatable = gameObject.AddComponent<TranslateAnimatable>();	
			}
			animatable.Animate(transform.localPosition, OUT_POS, 2f, () => {
				Destroy(gameObject);
			});
		}
	
		private IEnumerator CorWaiting () {
			yield return new WaitForSeconds(5);
			if(!giveCompleted) {
				giveCompleted = true;
				GiveData ();
			}
			MoveOut();
		}
	
		private void OnTouch (Vector2 position) {
			// The touch counts only if the main camera's raycast at the touch point hits an object
			// with this exact name.
			if(SceneUtils.MainCameraRaycastName(position) == name) {
				if(!giveCompleted) {
					giveCompleted = true;
					GiveData();
					MoveOut(); //destroy after animation
				}
			}
		}

		public void GiveData () {
			if(reward != null) {
				reward.Process();
			}
		}
	}
}
