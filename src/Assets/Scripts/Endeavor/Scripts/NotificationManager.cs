/*
 * Keeps a single NotificationManager alive across scene loads. The first instance to wake sets a
 * static flag and is kept on load, and every later instance destroys its own GameObject.
 */
using UnityEngine;

public class NotificationManager : Singleton<NotificationManager>
{
    private string notificationLanguage;

	private static bool initialized = false;
    void Awake() 
    {
        if(!initialized) 
        {
            initialized = true;
            DontDestroyOnLoad(gameObject);
        } 
        else 
        {
		    Destroy(gameObject);
		    return;
        }
    }

    void Start () {
	
	}


    public void MakeHealthNotification(int seconds)
    {
        
    }


}
