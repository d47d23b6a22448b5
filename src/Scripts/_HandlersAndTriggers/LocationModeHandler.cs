/*
 * Forwards a location id and mode to the stored action, if set.
 */
using UnityEngine;
using System;

public class LocationModeHandler : BaseHandler<Action<int, int>> {


    public void OnLocationModeChanged(int locationId, int locationMode) {
        if (action != null) {
            action(locationId, locationMode);
        }
    }
}
