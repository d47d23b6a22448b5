/*
 * Keeps one FacebookSceneManager alive across scene loads: the first Awake sets a static flag and
 * marks its object DontDestroyOnLoad, and later copies destroy themselves. PostImage and
 * PostMessage have empty bodies.
 */
using Veltafen;
using UnityEngine;

public class FacebookSceneManager : Singleton<FacebookSceneManager>
{
	static bool initialized 					=	false;
	public static string screenshotFilename = "someScreenshot.png";
	
	public FacebookSceneManager ()
	{
	}
	
	void Awake()
	{
		if(!initialized)
		{
			initialized = true;
			DontDestroyOnLoad(gameObject);
		}
		else
			Destroy(gameObject);
	}
	
	void completionHandler ( string error , object result ) { 
	}
	
	void Start () {
	}

	public void PostImage(byte[] bytes, string msg)
	{
		
	}

    public void PostMessage(string message)
    {
    }
}
