/*
 * Runs the start scene. It opens the loader scene either when a tap hits this object or on its own
 * after five seconds, while it blinks a warning text. The clicked flag makes the load happen at
 * most once, whichever comes first. Update also turns the screen to match the device whenever the
 * device is held in either landscape orientation.
 */
using UnityEngine;
using System.Collections;
using Veltafen;

namespace Veltafen {
	
    [AddComponentMenu("Game/Start Scene Handler")]
    [RequireComponent(typeof(InputHandler))]
    public class StartSceneHandler : MonoBehaviour {				
				
		private bool clicked = false;
		
		[SerializeField] private SpriteText warning;
		
		private bool warningVisible = true;
				
		void Start () {
			GetComponent<InputHandler>().RegisterAction(OnTouch);
			StartCoroutine(CorLoad());
			StartCoroutine(CorToggleText());
		}
		
		private IEnumerator CorLoad() {
			yield return new WaitForSeconds(5f);
			if (!clicked) {
				clicked = true;
				Load();
			}
		}

		/// <summary>
		/// Blinks forever: the warning stays visible for 1.5 seconds and hidden for 0.5 seconds, a
		/// 2 second cycle.
		/// </summary>
		private IEnumerator CorToggleText() {
			while(true) {
				if (warningVisible)	
					yield return new WaitForSeconds(1.5f);
				else
					yield return new WaitForSeconds(0.5f);
				
				if (warningVisible) {
					warningVisible = false;
					warning.gameObject.SetActiveRecursively(false);
				}
				else {
					warningVisible = true;
					warning.gameObject.SetActiveRecursively(true);
				}
				
			}
		}
		
		private void Load() {
			GameObject obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetLoadLevelPanelPrefab(), 0f, 0f, -490f);
			obj.GetComponent<LoadLevelPanel>().SimpleLoad("LoaderScene");
		}
		
		private void OnTouch (Vector2 pos) {
			// A tap counts only if the main camera raycast hits an object whose name equals this
			// object's name.
			if (SceneUtils.MainCameraRaycastName(pos) == name && !clicked) {
				clicked = true;
				Load();
			}			
		}

		void Update () {
			if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft && Screen.orientation != ScreenOrientation.LandscapeLeft) {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
			if (Input.deviceOrientation == DeviceOrientation.LandscapeRight && Screen.orientation != ScreenOrientation.LandscapeRight) {
                Screen.orientation = ScreenOrientation.LandscapeRight;
			}
		}
	}
} // namespace end
