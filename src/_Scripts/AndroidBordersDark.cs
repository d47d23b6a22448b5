using UnityEngine;


public class AndroidBordersDark : MonoBehaviour
{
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
}
