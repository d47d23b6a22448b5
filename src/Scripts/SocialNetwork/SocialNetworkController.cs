/*
 * Offers login, logout and message posting for the social module, passing each call to the
 * SocialSystem stored under the network's numeric value. Posting while logged out keeps the post
 * as pending, starts a login, and resends it from the login callback once the system reports it is
 * logged in.
 */
using UnityEngine;
using MIVIZA.Common;
using UnityEngine.UI;
using System.Xml.Serialization;
using SimpleJSON;
using UnityEngine.Events;
using MIVIZA.SocialNetwork;

namespace MIVIZA {
	public class SocialNetworkController : Module<SocialSystem, SocialUpdater, SocialStorage>
	{
		public override MIVIZA.Common.MODULES ModuleID {
			get {
				return MODULES.SOCIAL;
			}
		}
		#region implemented abstract members of Module
		
		public override void createStorage()
		{
			storage = new SocialStorage();
		}
		
		/// <summary>
		/// Turns the stored integer back into the enum and adds the matching component to the
		/// systems container; values outside the four cases yield null.
		/// </summary>
		protected override SocialSystem addSelectSystem (int TypeSystem)
		{
			return SystemsAdvert.addSystem(this, systemsContainer, (SOCIAL_NETWORK_SYSTEM)TypeSystem);
		}
		
		#endregion
		
		/// <summary>
		/// These three methods index systems without checking that the type was created, so they
		/// expect that network to be among the created systems.
		/// </summary>
		public bool IsLogin(SOCIAL_NETWORK_SYSTEM type = SOCIAL_NETWORK_SYSTEM.FACEBOOK) {
			return systems[(int)type].IsLoggedIn;
		}
		/// <summary>
		/// Does nothing when already logged in, so callback is not called in that case.
		/// </summary>
		public void LogIn(UnityAction callback, SOCIAL_NETWORK_SYSTEM type = SOCIAL_NETWORK_SYSTEM.FACEBOOK) {
			if (!systems[(int)type].IsLoggedIn)
				systems[(int)type].LogIn(callback);
		}
		public void LogOut(SOCIAL_NETWORK_SYSTEM type = SOCIAL_NETWORK_SYSTEM.FACEBOOK) {
			if (systems[(int)type].IsLoggedIn)
				systems[(int)type].LogOut();
		}

		public void postMessage (string _message, UnityAction<bool> result, SOCIAL_NETWORK_SYSTEM _type = SOCIAL_NETWORK_SYSTEM.FACEBOOK)
		{
			postMessage(SystemsAdvert.getPostMessageData(_type, result, _message, string.Empty, string.Empty, string.Empty));
		}
		public void postMessage (string _message, UnityAction<bool> result, string _caption, SOCIAL_NETWORK_SYSTEM _type = SOCIAL_NETWORK_SYSTEM.FACEBOOK)
		{
			postMessage(SystemsAdvert.getPostMessageData(_type, result, _message, _caption, string.Empty, string.Empty));
		}
		public void postMessage (string _message, UnityAction<bool> result, string _caption, string _link, SOCIAL_NETWORK_SYSTEM _type = SOCIAL_NETWORK_SYSTEM.FACEBOOK)
		{
			postMessage(SystemsAdvert.getPostMessageData(_type, result, _message, _caption, _link, string.Empty));
		}
		public void postMessage (string _message, UnityAction<bool> result, string _caption, string _link, string _imageURL, SOCIAL_NETWORK_SYSTEM _type = SOCIAL_NETWORK_SYSTEM.FACEBOOK)
		{
			postMessage(SystemsAdvert.getPostMessageData(_type, result, _message, _caption, _link, _imageURL));
		}

		private SocialPostMessageData currentPostData = null;

		/// <summary>
		/// Only one post can be pending: a second post issued before the login finishes replaces
		/// currentPostData, and only that one is sent. If no system exists for the type, the error
		/// is logged and result is never called.
		/// </summary>
		private void postMessage (SocialPostMessageData postData)
		{
			if (systems.ContainsKey((int)postData.type)) {
				if(systems[(int)postData.type].IsLoggedIn) {
					systems[(int)postData.type].PostMessage(postData);
					currentPostData = null;
				}
				else
				{
					currentPostData = postData;
					systems[(int)postData.type].LogIn(postMessageLoginCallback);
				}
			}
			else {
				Debug.LogError("System is not created");
			}
		}
		/// <summary>
		/// Resends only if a post is still pending and the login actually succeeded; otherwise the
		/// post stays pending until the next post call sends or replaces it.
		/// </summary>
		private void postMessageLoginCallback()
		{
			if (currentPostData != null && systems[(int)currentPostData.type].IsLoggedIn)
				postMessage (currentPostData);
		}
	}
}
