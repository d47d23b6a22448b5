/*
 * Keeps the attached UIPanelTab's control disabled, reapplying that each time this component is
 * enabled.
 */
using UnityEngine;

[AddComponentMenu("Game/Objects/Disabled Panel Tab")]
[RequireComponent(typeof(UIPanelTab))]
public class DisabledPanelTab : MonoBehaviour {
    private void OnEnable() {
        GetComponent<UIPanelTab>().controlIsEnabled = false;
    }
}
