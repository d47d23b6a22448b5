/*
 * Implements the Facebook social system, choosing per call between the Facebook SDK and a simple
 * path based on SocialNetworkSettings.EnableFacebookPlugin. Init and LogIn store their callbacks
 * in callbackCreate and loginCallback. The SDK completion handlers invoke those callbacks later,
 * while the simple path sets isLogged and invokes them at once. A message is posted through
 * FB.Feed when the plugin is on, or by opening the web feed dialog otherwise. The refreshed flag
 * is cleared when an SDK login or logout starts and set again when init or login completes.
 */
using Facebook;
using Facebook.MiniJSON;
using UnityEngine;
using UnityEngine.Events;

namespace MIVIZA.SocialNetwork
{
	using MIVIZA.SocialNetwork.Settings;
	using MIVIZA.Settings;

	public class FacebookSystem : SocialSystem
	{
		#region ABSTRACT METHODS

		public override void Init(UnityAction<bool> callback)
		{
			callbackCreate = callback;
			if (SocialNetworkSettings.EnableFacebookPlugin) {
				PluginInit();
			} else {
				SimpleInit();
			}
		}

		public override void LogIn(UnityAction _loginCallback)
		{
			loginCallback = _loginCallback;
			// loginCallback is replaced on every call, so only the callback from the latest call
			// is invoked when a login completes.
			if (SocialNetworkSettings.EnableFacebookPlugin) PluginLogin(); else SimpleLogin();
		}

		public override void LogOut()
		{
			if (SocialNetworkSettings.EnableFacebookPlugin) {
				PluginLogout();
			} else {
				SimpleLogout();
			}
		}

		public override void PostMessage(SocialPostMessageData _data)
		{
			// Only FacebookPostMessageData is accepted; any other message type, or null, is
			// ignored without any result callback.
			FacebookPostMessageData data = _data as FacebookPostMessageData;
			if (data == null) {
				return;
			}
			if (SocialNetworkSettings.EnableFacebookPlugin) {
				PluginPostMessage(data);
			} else {
				BrowserPostMessage(data);
			}
		}

		public void PostImage(byte[] image, string nameImage, string messageImage)
		{
			if (SocialNetworkSettings.EnableFacebookPlugin) {
				PluginPostImage();
			} else {
				SimplePostImage();
			}
		}

		#endregion

		#region PLUGIN

		private void PluginInit()
		{
			FB.Init(OnInitComplete, OnHideUnity, null);
		}

		private void SimpleInit()
		{
			isLogged = true;
			callbackCreate(true);
		}

		private void PluginLogin()
		{
			refreshed = false;
			FB.Login("publish_actions", FBLoginPluginCallback);
		}

		private void SimpleLogin()
		{
			isLogged = true;
			loginCallback();
		}

		private void PluginLogout()
		{
			refreshed = false;
			FB.Logout();
			isLogged = false;
		}

		private void SimpleLogout()
		{
			isLogged = false;
		}

		private void PluginPostMessage(FacebookPostMessageData data)
		{
			
			// When the SDK reports no logged-in user, the post is skipped and resultFeed is never
			// called, so a caller waiting on it gets no answer.
			if (FB.IsLoggedIn) {
				string _link = data.link;
				FB.Feed(string.Empty, _link, data.appName, data.caption, data.message, 
				        data.pictureURL, string.Empty, string.Empty, string.Empty, string.Empty, null, (FBResult result) =>
				        {
					        Debug.Log("Feed result: " + result.Text);
					        // Any non-null Error reports failure to resultFeed; otherwise the post
					        // counts as successful.
					        if (result.Error != null) {
						        data.resultFeed(false);
						        Debug.Log("Feed Json: " + result.Text.ToString());
						        
					        } else {
						        data.resultFeed(true);
					        }

				        });
			}
		}

		private void BrowserPostMessage(FacebookPostMessageData data)
		{
			// Every field is URL-escaped before it goes into the dialog query. Success is reported
			// right after the browser opens, whether or not the user actually posts.
			Application.OpenURL("http://www.facebook.com/dialog/feed?app_id=" + SocialNetworkSettings.FacebookID + 
			                    "&link=" + WWW.EscapeURL(data.link) + "&picture="
			                    + WWW.EscapeURL(data.pictureURL) + "&name=" + WWW.EscapeURL(data.appName) + 
			                    "&caption=" + WWW.EscapeURL(data.caption) + "&description=" + WWW.EscapeURL(data.message) 
			                    + "&redirect_uri=" + WWW.EscapeURL("http://www.facebook.com"));
			data.resultFeed(true);
		}

		private void PluginPostImage()
		{
			WWWForm payload = new WWWForm();

		}

		private void SimplePostImage()
		{
		}

		#endregion

		#region CALLBACK

		private void FBLoginPluginCallback(FBResult result)
		{
			// Errors and cancellation go only to the log, and isLogged keeps its previous value in
			// those cases. loginCallback runs in every case, so the outcome is visible only
			// through isLogged.
			if (result.Error != null) {
				// some networking error occurred instead
				Debug.LogError("Facebook Plugin: Error Response:\n" + result.Error);
			} else if (!FB.IsLoggedIn) {
				Debug.LogError("Facebook Plugin: Login cancelled by Player");
			} else {
				isLogged = true;
			}
			refreshed = true;
			loginCallback();
		}
		#region ok

		private void SetFBInitWSA()
		{
		}

		/// <summary>
		/// Init through the SDK reports success to callbackCreate in every case.
		/// </summary>
		private void OnInitComplete()
		{
			refreshed = true;
			callbackCreate(true);
		}

		private void OnHideUnity(bool isGameShown)
		{
			Debug.Log("Is game showing? " + isGameShown);
		}
		#endregion
		#endregion

	}
}
