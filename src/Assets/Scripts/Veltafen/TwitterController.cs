/*
 * Twitter controller kept across scenes, with only the first instance surviving Awake. Its
 * handlers log login, request and tweet-sheet results; a successful login resets a pending
 * POST_TWIT to NONE.
 */
using UnityEngine;

namespace Veltafen {
	[AddComponentMenu("Game/Social/Twitter Controller")]
	public class TwitterController : Singleton<TwitterController> {

		/// <summary>
		/// Static, so every copy shares it; the first Awake sets it, and later copies find it
		/// already true.
		/// </summary>
		static bool started = false;


		public enum TwitterAction {
			POST_TWIT,
			NONE
		}
		
		TwitterAction currentAction = TwitterAction.NONE;

		string currentMessage = string.Empty;
		
		void Awake(){
			if (!started) {
				started = true;
				
				DontDestroyOnLoad (gameObject);
				
			} else {
				Destroy (gameObject);
				return;
			}
		}

		void OnEnable() {
		}
         
		
		void OnDisable() {
		}
         
		
		void loginSucceeded(string username) {
			Debug.Log("Successfully logged in to Twitter");
			if (currentAction == TwitterAction.POST_TWIT) {
				currentAction = TwitterAction.NONE;
			}
		}

		void loginFailed(string error) {
			Debug.Log("Twitter login failed: " + error);
		}
		
		void requestDidFailEvent(string error) {
			Debug.Log("requestDidFailEvent: " + error);
		}
         
		/// <summary>
		/// Logs the result's runtime type name, or a no-data message when result is null.
		/// </summary>
		void requestDidFinishEvent(object result) {
			if (result != null) {
				Debug.Log("requestDidFinishEvent: " + result.GetType().ToString());
			} else {
				Debug.Log("twitterRequestDidFinishEvent with no data");
			}
		}
		
		void tweetSheetCompletedEvent(bool didSucceed) {
			Debug.Log("tweetSheetCompletedEvent didSucceed: " + didSucceed);
		}

		public void PostMessage(string msg) {

		}
	}
}
