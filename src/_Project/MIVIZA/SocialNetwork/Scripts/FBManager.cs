using UnityEngine;
using MIVIZA.SocialNetwork;

public class FacebookMacSystem : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

}
