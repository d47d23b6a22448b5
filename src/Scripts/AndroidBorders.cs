using UnityEngine;

public class AndroidBorders : MonoBehaviour
{
	public GameObject borderLeft, borderRight;
	
	//do not destroy on load fix
	private static bool initialized = false;
	
	private void Awake()
	{
		if(!initialized)
		{
			initialized = true;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
}
