/*
 * Deactivates its object hierarchy on enable whenever SetNeedDisable(true) was the last call. The
 * inventory controls use it to keep hidden buttons hidden.
 */
using UnityEngine;

[AddComponentMenu("Utils/Disable self when enable")]
public class DisableSafeOnEnable : MonoBehaviour {

    bool needDisable; 

    void OnEnable()
    {
        if (needDisable)
            gameObject.SetActiveRecursively(false);
    }

    public void SetNeedDisable(bool state)
    {
        needDisable = state;
    }
}
