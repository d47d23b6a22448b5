using UnityEngine;


public class PausedScript : MonoBehaviour
{
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
