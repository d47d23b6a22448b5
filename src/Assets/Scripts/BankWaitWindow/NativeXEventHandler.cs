using UnityEngine;

public class NativeXEventHandler : MonoBehaviour {
    public void DestroyWaitPlank()
    {
        Debug.Log("StoreManager : DestroyWaitPlank");
        BankWaitPlank[] tmpstataArray = Veltafen.SceneUtils.FindObjectsOfType<BankWaitPlank>();

        foreach (BankWaitPlank obj in tmpstataArray)
        {
            GameObject.Destroy(obj.gameObject);
        }
    }

}
