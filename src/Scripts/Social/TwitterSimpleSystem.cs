/*
 * Shares to Twitter without an SDK by opening a browser URL. PostMessage takes a
 * TwitterPostMessageData and hands its text and link to Share, which builds an escaped query
 * string. Init and LogIn report success at once, and the friend methods do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace MIVIZA.SocialNetwork {
	public class TwitterSimpleSystem : SocialSystem {
		/// <summary>
		/// Base URL that Share appends its query string to.
		/// </summary>
		private string Address = "https://twitter.com/#!/dalsazo";
		private string nameApp;
		private string imageAppURL;
		#region implemented abstract members of SocialSystem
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
		public override void PostMessage (SocialPostMessageData _data)
		{
			// The as-cast yields null for any other SocialPostMessageData subtype, and the next
			// line dereferences it, so only TwitterPostMessageData may be passed.
			var data = _data as TwitterPostMessageData;
			Share(data.message, data.link, string.Empty);
		}
		#endregion
		#region SocialNetworkSystem implementation
		public List<socialNetFriend> GetFriends()
		{
			return null;
		}
		public void PostMessageToFriend(string idFriend, string caption, string message, string link, Texture2D texture = null)
		{
			
		}
		public void PostMessageToFriend(string idFriend, string caption, string message, Texture2D texture = null)
		{
			
		}
		#endregion
		
		private void Share(string text, string url, string related, string lang = "en"){
			Application.OpenURL(Address + "?text=" + WWW.EscapeURL(text) + "&url=" + WWW.EscapeURL(url) 
				+ "&related=" + WWW.EscapeURL(related) + "&lang=" + WWW.EscapeURL(lang));
		}
		
	}
}
