/*
 * Turns a tap on this object into leaving the current scene for the scene mapped to exitToRoomId.
 * OnTouch, registered in Awake, ignores the tap while input is locked, when the pinch-camera
 * raycast hit a differently named object, while any window is open, or once a tap has already been
 * accepted. It then branches on the current scene's location type: plain locations load at once,
 * and search scenes end the search instead of loading.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen {
  [RequireComponent(typeof(InputHandler))]
  [RequireComponent(typeof(BoxCollider))]
  [AddComponentMenu("Scenes/Exit Marker")]
  public class ExitMarker : MonoBehaviour {
    public int exitToRoomId;
    /// <summary>
    /// Set just before a load or search end starts, and never reset here, so repeated taps during
    /// the transition do nothing.
    /// </summary>
    private bool clicked;
    
    private void Awake() {
      GetComponent<InputHandler>().RegisterAction(OnTouch);
    }

    private void OnTouch(Vector2 position) {
      if (Game.GetGameState().IsInputLocked()) {
        return;
      }
      if (SceneUtils.PinchCameraRaycastName(position) != name) {
        return;
      }
      if (Game.GetWindowState().ExistWindows()) return ;
      if (clicked) return;

      // In a plain location the target is loaded without the empty-scene check used in the other
      // branch.
      if (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) == LocationType.location) {
        clicked = true;
        ObjectUtils.LoadLevel(Res.GetLocationManager().GetScene(exitToRoomId));
      } else {
        string scene = Res.GetLocationManager().GetScene(exitToRoomId);
        if (!String.IsNullOrEmpty(scene)) {
          if (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) == LocationType.search) {
            SearchManager search = Singleton<SearchManager>.GetSingleton(false);
            if (search) {
              clicked = true;
              // The exit counts as a failed search, and the search manager takes over from here.
              search.EndSearch(SearchResultStatus.fail, 1f);
            } else {
              clicked = true;
              ObjectUtils.LoadLevel(scene);
            }
          } else {
            clicked = true;
            ObjectUtils.LoadLevel(scene);
          }
        } else {
          // clicked stays false, so a later tap can try again.
          Debug.Log("not exist room with id: " + exitToRoomId);
        }
      }
    }
  }
}
