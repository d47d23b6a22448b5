/*
 * Removes every BankWaitPlank found through SceneUtils.FindObjectsOfType by destroying the game
 * object that carries it.
 */
using UnityEngine;

public class NativeXEventHandler : MonoBehaviour {
    public void DestroyWaitPlank()
    {
        Debug.Log("StoreManager : DestroyWaitPlank");
        BankWaitPlank[] waitPlanks = Veltafen.SceneUtils.FindObjectsOfType<BankWaitPlank>();

        foreach (BankWaitPlank obj in waitPlanks)
        {
            GameObject.Destroy(obj.gameObject);
        }
    }

}
