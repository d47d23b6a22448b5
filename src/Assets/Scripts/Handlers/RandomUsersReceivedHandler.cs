/*
 * Forwards a received list of users to the success callback, or signals failure with no error
 * code; it does nothing when the matching callback is unset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Veltafen.Data;

public class RandomUsersReceivedHandler : TwoStateHandler<System.Action<List<UserData>>, System.Action>
{
    public void OnRandomUsersReceived(List<UserData> users)
    {
        if (action != null)
        {
            action.Invoke(users);
        }
    }

    public void OnRandomUsersReceivedFail()
    {
        if (failAction != null)
        {
            failAction.Invoke();
        }
    }
}
