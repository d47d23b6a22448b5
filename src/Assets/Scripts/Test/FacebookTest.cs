/*
 * A test-menu page with two buttons: one logs in to Facebook through MIVIZA_API with no callback,
 * the other posts a test message.
 */
namespace Veltafen
{
	using UnityEngine;
	
	public class FacebookTest : BaseTest
	{
		public override void OnGUI()
		{
			if(GUILayout.Button("LogIn Facebook"))
			{
				MIVIZA_API.SocialNetworkLogIn(null, MIVIZA.SocialNetwork.SOCIAL_NETWORK_SYSTEM.FACEBOOK);
			}
			
			if(GUILayout.Button("Post Facebook"))
			{
				Singleton<FacebookController>.GetSingleton(false).PostMessageWithKey("Test message", "TEST");
			}
		}
	}
}
