/*
 * Covers the screen with a dark overlay while an operation runs. The object ends through one of
 * three paths: OnSuccess or OnFail when the caller reports a result, or the timeout action after
 * totalTime seconds, 30 by default. Each path removes the overlay and destroys the object, and
 * OnDestroy releases the cached prefab.
 */
using UnityEngine;

namespace Veltafen
{
public class WaitOperationObject : MonoBehaviour {
	DarkTextureManager dark;
	System.Action success;
	System.Action fail;
	System.Action timeout;
	
	float totalTime;
	float timer;
	bool started;
	
	public void Init(System.Action operationSuccess, System.Action operationFail, System.Action timeoutAction, float time = 30f)
	{
		dark = new DarkTextureManager();
		dark.Create(new Vector3(0, 0, transform.position.z + 1));
		success = operationSuccess;
		fail = operationFail;
		timeout = timeoutAction;
		totalTime = time;
		
		timer = 0;
		started = true;
	}
	
	void Update()
	{
		if(started)
		{
			timer += Time.deltaTime;
			if(timer >= totalTime)
			{
				// Cleared so the timeout runs only once, since Destroy removes the object only at
				// the end of the frame.
				started = false;
				if(timeout != null) timeout();
				dark.Destroy();
				Destroy(gameObject);
			}
		}
	}
	
	public void OnSuccess()
	{
        if (success != null) success();
        dark.Destroy();
        if (gameObject) Destroy(gameObject);
	}
	
	public void OnFail()
	{
		if(fail != null) fail();
		dark.Destroy();
		Destroy(gameObject);
	}

    void OnDestroy()
    {
        dark = null;
        success = null;
        fail = null;
        timeout = null;
        PrefabsHolder.UnloadWaitOperationObjectPrefab();
    }
}
}
