using UnityEngine;

public class ScrollBlocker : Singleton<ScrollBlocker> {

    private UIScrollList list;

	// Use this for initialization
	void Start () 
    {
        list = gameObject.GetComponent<UIScrollList>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void BlockScroll()
    {
        if(list != null)
            list.touchScroll = false;
    }

    public void UnblockScroll()
    {
        if(list != null)
            list.touchScroll = true;
    }
}
