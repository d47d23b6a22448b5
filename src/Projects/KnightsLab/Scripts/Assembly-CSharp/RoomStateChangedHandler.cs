/*
 * Passes a location id and its opened flag to the registered callback, if one is set.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

[AddComponentMenu("Map/Room State Changed Handler")]
public class RoomStateChangedHandler : BaseHandler<Action<int, bool>> {
  public void OnRoomStateChanged(int locationId, bool isOpened) {
    if (action != null) {
      action(locationId, isOpened);
    }
  }
}
