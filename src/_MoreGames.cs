using UnityEngine;
using Veltafen;


public class _MoreGames : MonoBehaviour 
{
    // INITIALIZED
    protected bool initialized = false;

    // PREFAB OF CUSTOM LIST
    public UIScrollList MGScrollList;

    // PREFAB OF LIST ITEM
    public GameObject ScrollContainer_MG_Prefab;

  

    public void Start()
    {

        if (!initialized)
        {
            initialized = true;

            // CLEAR SCROLL LIST
            MGScrollList.ClearList(true);

            // ADD CONTAINERS
            ReadMGData_Test readMGData = new ReadMGData_Test();
            readMGData.ReadMGFromXML();

            for (int i = 0; i < readMGData.Data.Count; i++)
            {
                IUIListObject container = MGScrollList.CreateItem(ScrollContainer_MG_Prefab);
                container.gameObject.GetComponent<MGContainer>().Init(readMGData.Data[i]);
            }
            // SCROLL TO FIRST PAGE
            MGScrollList.ScrollToItem(0, 1.0f);
        }
    }

}
