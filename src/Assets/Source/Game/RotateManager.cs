/*
 * Keeps one persistent RotateManager across scenes through the static started guard. It also holds
 * a static flag that Freeze clears and that _SwitchOrientation suspends for half a second while
 * flipping between the two landscape orientations.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Game/Objects/Rotate Manager")]
public class RotateManager : Singleton<RotateManager> {
	static bool started = false;
	static bool checkOrient = true;
	
	void Awake() {
		if(started == false)
		{
			started = true;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
			return;
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(checkOrient)
		{
		}
	}
	
	public void CheckOrientation()
	{
	}
	
	public void SwitchOrientation()
	{
	}
	
	public void Freeze()
	{
		checkOrient = false;
	}
	
	IEnumerator _SwitchOrientation()
	{
		checkOrient = false;
		// Only the two landscape orientations are swapped; any other current orientation is left
		// as it is.
		if(Screen.orientation == ScreenOrientation.LandscapeLeft)
		{
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
		else if(Screen.orientation == ScreenOrientation.LandscapeRight)
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		yield return new WaitForSeconds(0.5f);
		checkOrient = true;
	}
}
