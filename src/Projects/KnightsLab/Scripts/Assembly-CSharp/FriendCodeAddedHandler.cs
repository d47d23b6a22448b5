/*
 * Passes a friend-added result or an error code to the matching callback held by the base handler,
 * skipping whichever is unset.
 */
using System;
using UnityEngine;
using Veltafen.Data;

[AddComponentMenu("Network/Friend Code Added Handler")]
public class FriendCodeAddedHandler : TwoStateHandler<Action<UserData>, Action<int>> {
  public void OnFriendAdded(UserData data) {
    if (action != null) {
      action(data);
    }
  }

  public void OnError(int code) {
    if (failAction != null) {
      failAction(code);
    }
  }
}
