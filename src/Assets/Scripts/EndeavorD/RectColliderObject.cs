/*
 * Builds a frame of box colliders around a rectangle. Init puts the holder at the origin with the
 * data's z offset. For each rectangle side that lies inside fixed bounds of ±1024 by ±767, it adds
 * a child BoxCollider filling the strip between that side and the bound. Create builds and
 * initialises a holder in one step, and DestroyRectColliderObject removes holders by data id.
 */
using UnityEngine;
using Veltafen;

public class RectColliderObject : MonoBehaviour
{
	/// <summary>
	/// Fixed outer bounds in the holder's local x/y. Strips are built only between the rectangle
	/// and these bounds.
	/// </summary>
	private float XMIN 
    { 
        get 
        {
            return -1024f;
        } 
    }

    private float XMAX 
    { 
        get 
        {
            return 1024f;
        } 
    }

    private float YMIN 
    { 
        get 
        {
            return -767f;
        } 
    }

    private float YMAX 
    { 
        get 
        {
            return 767f;
        } 
    }
    
	private RectColliderObjectData data;	

	public void Init(RectColliderObjectData iData)
    {
    	data = iData;

    	// Only z is offset, so the child strips are laid out in the rectangle's own x/y
    	// coordinates.
    	transform.localPosition = new Vector3(0f, 0f, data.ZOffset);

    	// The left strip is centred between the left edge and XMIN, is as wide as that gap and is
    	// full height. Example: center.x 0 and size.x 400 give a left edge of -200, a strip center
    	// of -612 and a width of 824.
    	if(GetLeftX() > XMIN)
    	{
	    	GameObject colliderObject = new GameObject("RectColliderObject_Lefy", typeof(BoxCollider));   

	    	colliderObject.transform.parent = transform;
	    	float x = (GetLeftX() + XMIN) * 0.5f;
	    	float y = 0;

	    	float sizex = Mathf.Abs(GetLeftX() - XMIN);
	    	float sizey = YMAX * 2f;

	    	colliderObject.transform.localPosition = new Vector3(x, y, 0f);
	        colliderObject.GetComponent<BoxCollider>().size = new Vector3(sizex, sizey, 0);
	    }

	    // The right strip is centred between the right edge and XMAX and is as wide as that gap.
	    if(GetRightX() < XMAX)
    	{
	    	GameObject colliderObject = new GameObject("RectColliderObject_Right", typeof(BoxCollider));   

	    	colliderObject.transform.parent = transform;
	    	float x = (GetRightX() + XMAX) * 0.5f;
	    	float y = 0;

	    	float sizex = Mathf.Abs(XMAX - GetRightX());
	    	float sizey = YMAX * 2f;

	    	colliderObject.transform.localPosition = new Vector3(x, y, 0f);
	        colliderObject.GetComponent<BoxCollider>().size = new Vector3(sizex, sizey, 0);
	    }

	    // The bottom and top strips span the full bound width, so they overlap the side strips at
	    // the corners.
	    if(GetDownY() > YMIN)
    	{
	    	GameObject colliderObject = new GameObject("RectColliderObject_Down", typeof(BoxCollider));   

	    	colliderObject.transform.parent = transform;

	    	float x = 0;
	    	float y = (GetDownY() + YMIN) * 0.5f;

	    	float sizex = XMAX * 2f;
	    	float sizey = Mathf.Abs(YMIN - GetDownY());

	    	colliderObject.transform.localPosition = new Vector3(x, y, 0f);
	        colliderObject.GetComponent<BoxCollider>().size = new Vector3(sizex, sizey, 0);
	    }

	    if(GetUpY() < YMAX)
    	{
	    	GameObject colliderObject = new GameObject("RectColliderObject_Up", typeof(BoxCollider));   

	    	colliderObject.transform.parent = transform;

	    	float x = 0;
	    	float y = (GetUpY() + YMAX) * 0.5f;

	    	float sizex = XMAX * 2f;
	    	float sizey = Mathf.Abs(YMAX - GetUpY());

	    	colliderObject.transform.localPosition = new Vector3(x, y, 0f);
	        colliderObject.GetComponent<BoxCollider>().size = new Vector3(sizex, sizey, 0);
	    }

        
    }

    /// <summary>
    /// Edges come from Center and Size, so data must be set before any of these run.
    /// </summary>
    private float GetLeftX()
    {
        return data.Center.x - data.Size.x * 0.5f;
    }

    private float GetRightX()
    {
        return data.Center.x + data.Size.x * 0.5f;
    }

    private float GetUpY()
    {
        return data.Center.y + data.Size.y * 0.5f;
    }

    private float GetDownY()
    {
        return data.Center.y - data.Size.y * 0.5f;
    }

    public int GetId()
    {
        return data.Id;
    }

    public static GameObject Create(RectColliderObjectData data)
    {
        GameObject newObj = new GameObject("Rect collider object ", typeof(RectColliderObject));
        newObj.GetComponent<RectColliderObject>().Init(data);
        
        return newObj;
    }

    /// <summary>
    /// Destroys every holder whose data Id matches, so duplicates are all removed.
    /// </summary>
    public static void DestroyRectColliderObject(int id)
    {
        RectColliderObject[] objects = SceneUtils.FindObjectsOfType<RectColliderObject>();

        foreach(RectColliderObject rco in objects)
        {
            if(rco.GetId() == id)
            {
                Destroy(rco.gameObject);
            }
        }
    }

    /// <summary>
    /// Center and Size are in x/y, ZOffset is the holder's z, and Id is matched by
    /// DestroyRectColliderObject.
    /// </summary>
    public class RectColliderObjectData
    {
        public Vector2 Size
        {
            get;
            set;
        }

        public Vector2 Center
        {
            get;
            set;
        }        

        public float ZOffset
        {
            get;
            set;
        }

        public int Id
        {
            get;
            set;
        }        
    }
}
