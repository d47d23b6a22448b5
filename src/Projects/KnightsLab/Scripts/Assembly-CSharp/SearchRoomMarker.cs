/*
 * Location marker whose tap opens the enter-room panel with the location's records. While input is
 * locked, two tutorial step and location pairs forward the tap to the manual manager instead. The
 * static ShowEnterPanelForLocation builds the same panel for any location id without a marker.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Veltafen.Data;
using Veltafen.DataResources;

namespace Veltafen {
  [AddComponentMenu("Game/Objects/Search room marker")]
  [RequireComponent(typeof(InputHandler))]
  public class SearchRoomMarker : MonoBehaviour {
    public int locationId;

    void Start() {
      GetComponent<InputHandler>().RegisterAction(OnTouch);
    }

    void OnTouch(Vector2 pos) {
      if (SceneUtils.PinchCameraRaycastName(pos) == name && !Game.GetGameState().IsInputLocked()) {
        // The main-camera raycast must hit nothing, so any main-scene object in front of the
        // marker blocks the tap. Nothing opens until the first search is completed.
        if (!Game.GetWindowState().ExistWindows() && String.IsNullOrEmpty(SceneUtils.MainCameraRaycastName(pos))) {
          if (!Game.GetManualManager().IsFirstSearchCompleted()) {
            return;
          }
          ShowEnterRoomPanel();
        }
      } else if (Game.GetGameState().IsInputLocked() && SceneUtils.PinchCameraRaycastName(pos) == name) {
        if (Game.GetManualManager().GetCurrentStep() == "ms_204" && locationId == 14) {
          List<RecordData> records = NetworkSystem.Instance.GetRecordsManager().GetRecords(locationId);
          EnterRoomPanel.InitData data = new EnterRoomPanel.InitData() {
            LocationId = locationId,
            Records = records
          };
          
          Game.GetManualManager().click_on_showers_room_when_ms_204(data);
        } else if(Game.GetManualManager().GetCurrentStep() == "ms_102" && locationId == 9) {
          Game.GetManualManager().click_on_location9_when_ms_102();
        }
      } 
    }

    public void ShowEnterRoomPanel() {
      List<RecordData> records = NetworkSystem.Instance.GetRecordsManager().GetRecords(locationId);
      EnterRoomPanel.InitData data = new EnterRoomPanel.InitData() {
        LocationId = locationId,
        Records = records
      };
      EnterRoomPanel.Create(data);
    }

    public int GetLocationId() {
      return locationId;
    }

    public static void ShowEnterPanelForLocation(int locId) {
      List<RecordData> records = NetworkSystem.Instance.GetRecordsManager().GetRecords(locId);
      EnterRoomPanel.InitData data = new EnterRoomPanel.InitData() {
        LocationId = locId,
        Records = records
      };
      EnterRoomPanel.Create(data);
    }
  }
}
