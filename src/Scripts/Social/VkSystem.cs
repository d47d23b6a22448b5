/*
 * A VK backend for SocialSystem in which Init reports success through its callback and LogIn calls
 * its callback right away, while PostMessage and LogOut do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MIVIZA.SocialNetwork {
	public class VkSystem : SocialSystem {
		#region implemented abstract members of SocialSystem
		public override void PostMessage (SocialPostMessageData _data)
		{
		}
		public override void  Init (UnityEngine.Events.UnityAction<bool> callback)
		{
			
			callback(true);
		}
		public override void  LogIn (UnityEngine.Events.UnityAction _loginCallback)
		{
			_loginCallback();
		}
		public override void  LogOut ()
		{
		}
		#endregion

	}
}
