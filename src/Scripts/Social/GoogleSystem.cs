/*
 * A Google backend for the shared SocialSystem contract, in which only LogIn does anything: it
 * calls its callback at once, while Init, LogOut, posting and both friend-message overloads do no
 * work, and GetFriends returns null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MIVIZA.SocialNetwork {
	public class GoogleSystem : SocialSystem {
		#region implemented abstract members of AbstractSystem
		public override void  Init (UnityEngine.Events.UnityAction<bool> callback)
		{
		}
		#endregion
		#region implemented abstract members of SocialSystem
		public override void  LogIn (UnityEngine.Events.UnityAction _loginCallback)
		{
			// The callback runs synchronously, before LogIn returns, with no sign-in step in
			// between.
			_loginCallback();
		}
		public override void  LogOut ()
		{
		}
		public override void PostMessage (SocialPostMessageData _data)
		{
		}
		#endregion
		public List<socialNetFriend> GetFriends()
		{
			// Callers iterating the result must check for null first.
			return null;
		}
		public void PostMessageToFriend(string idFriend, string caption, string message, string link, Texture2D texture = null)
		{
			
		}
		public void PostMessageToFriend(string idFriend, string caption, string message, Texture2D texture = null)
		{
			
		}
	}
}
