/*
 * Shows the icon only while the configured location's mode is nonzero. It checks once at start and
 * again whenever the sibling handler reports a change for this same location.
 */
using UnityEngine;
using System;

namespace Veltafen {
    [RequireComponent(typeof(LocationModeHandler))]
    public class LocationModeIcon : MonoBehaviour {

        [SerializeField]
        int locationId;

        [SerializeField]
        GameObject icon;

        void Start() {
            UpdateModeIcon();
            // Registering after the first update keeps the icon correct even if no change event
            // ever arrives.
            GetComponent<LocationModeHandler>().RegisterAction(new Action<int, int>(OnLocationModeChanged));
        }

        void OnLocationModeChanged(int locId, int mode) {
            if (locId == locationId) {
                UpdateModeIcon();
            }
        }

        void UpdateModeIcon() {
            int mode = Game.GetPlayerLocationsManager().GetLocationMode(locationId);
            if (mode == 0) {
                icon.gameObject.SetActiveRecursively(false);
            } else {
                icon.gameObject.SetActiveRecursively(true);
            }
        }
    }
}
