/*
 * Singleton kept alive across scene loads whose public methods accept purchase, gameplay and
 * session events and queries. Most event methods only test for the iPhone player, and several also
 * test Game.StorageManager.PlayerInitialized(), before reaching an empty block; the callbacks that
 * take an object have empty bodies. Queries return constants: GetUserSession gives 0 and
 * IsInternetReachable gives true.
 */
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;

/// <summary>
/// Methods are instance members, so callers go through the Singleton&lt;XCODE&gt; instance rather
/// than making static calls.
/// </summary>
public class XCODE : Singleton<XCODE>
{
	//do not destoy on load fix--
	static bool started										= false;
	
	bool deviceIsJailBroken 								= false;
	
	float healthInteraval									= 0.0f;
	
	int internetReachable 									= -1;
	int editorInternetReachable 							= -1;
	bool isStart											= true;
	
	public void MATTrackFirstPurchase(string item, float revenue)
	{
	    // MATTrackFirstPurchase and MATTrackRepeatPurchase share one signature; the caller chooses
	    // between first and repeat, since neither checks purchase history.
	    if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public void MATTrackRepeatPurchase(string item, float revenue)
	{
	    if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
        }
	}
	
	public void CreateMultiRequestDialog()
	{
	    if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
        }
	}
	
	public void PlayVideo()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }
	
	public void PlayVideoWithName(string nm)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public void ShowUpdateAlert()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }
	
	public void SendPurchaseForBuxesStats(int userId, string productId, int price, string moneyType)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// PlayerInitialized() is evaluated on the iPhone player only, so other platforms never
			// touch Game.StorageManager here; the nested block is empty.
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendPurchaseForCoinsStats(int userId, string productId, int price, string moneyType)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	/// <summary>
	/// Unlike the two Send…Stats methods above, this one has no PlayerInitialized check.
	/// </summary>
	public void SendBankPurchaseStats(int uid, string pid, int count, float realPrice, string moneyType)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public void UploadBMT()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }
	
	public void SendLoginEvent(int userId)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public void SendNumberFriendsEvent(int userId, int numFriends)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public void SendNewLevelEvent()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendDailyBonusEvent(int day)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendUseToolEvent(string toolId, int version_game, int  player_level)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendRoomSuccessEvent(int roomId)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendRoomFailEvent(int roomId)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendRoomTime(int roomId, float time)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendEnterLocationTypeEvent(string locationType)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendEnemyCreated(int numEnemies)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendEnemyKilled(int numEnemies)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendPatientCreated(string pid)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	public void SendPatientHelped(string pid)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendCollectionCharged(string cid)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Game.StorageManager.PlayerInitialized())
			{
			}
		}
	}
	
	public void SendRegistrationEvent()
	{		
		// This log line runs on every platform, before the iPhone check, and is the method's only
		// effect.
		Debug.Log("XCODE: SEND REGISTRATION EVENT");
	
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public void ShowReviewAlert()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }
	
	public void ShowAppoxee()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
		}	
	}
	
	//do not destoy on load fix
	private void Awake()
	{
		// started is static, so it outlives the scene: the first XCODE to wake survives loads and
		// every later one destroys its own GameObject.
		if(!started)
		{
			started = true;
            DontDestroyOnLoad(gameObject);
			Debug.Log("XCODE : Awake : Verify Internet");
		}
        else
		{
            // Destroy takes effect at the end of the frame, so this duplicate can still receive
            // calls made earlier in the same frame.
            Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// This and the other object-taking handlers below (jailbreak, update, review and video
	/// callbacks) have empty bodies, so their argument is ignored.
	/// </summary>
	public void OnDisableInterval(object obj)
	{
	}
	
	public void ResetRecievedProducts()
	{
		// The log line is this method's only effect.
		Debug.Log("XCODE.ResetRecievedProducts()");
	}

	public void DeviceIsJailbreaked(object obj)
	{
	}
	
	public void UpdateGame(object msg)
	{
	}
	
	public void SetHealthInterval(int hi)
	{
	}
	
	/// <summary>
	/// Returns 0 on every platform.
	/// </summary>
	public int GetUserSession()
	{
		return 0;
	}
	
	public void OnReviewCancel(object obj)
	{	
	}
	
	public void OnReviewRemind(object obj)
	{
	}
	
	public void OnReviewRate(object obj)
	{
	}
	
	public void VerifyInternet()
	{
	}
	
	public void InternetReachable(object result)
	{
	}
		
	/// <summary>
	/// Returns true unconditionally, so callers branching on it always take the connected path.
	/// </summary>
	public bool IsInternetReachable()
	{
		return true;
	}

	public void VideoCompleted(object obj)
	{
	}
}
