/*
 * Defines the supported networks and the base class every network implementation derives from.
 * Subclasses set isLogged and refreshed and may keep the callback given to LogIn in loginCallback;
 * the controller reads IsLoggedIn to choose between posting directly and logging in first.
 * SocialPostMessageData is the base for per-network post payloads, carrying the target network and
 * the result callback.
 */
using MIVIZA.Common;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace MIVIZA.SocialNetwork {
	/// <summary>
	/// The numeric values serve as dictionary keys, saved IDs and name indices, so reordering
	/// members changes what stored data means.
	/// </summary>
	public enum SOCIAL_NETWORK_SYSTEM : byte {
		FACEBOOK = 0,
		TWITTER,
		GOOGLE_PLUS,
		VKONTAKTE
	}
	
	public abstract class SocialSystem : AbstractSystem {
		protected SocialSystem()
		{
		}
		
		protected SocialStorage storage;
		public override AbstractStorage Storage {
			set {
				storage = value as SocialStorage;
			}
		}
		protected SettingsSocialNetworkSystem settingsSys;
		public override AbstractSettingsSystem SettingsSys {
			get {
				return settingsSys;
			}
			set {
				settingsSys = value as SettingsSocialNetworkSystem;
			}
		}
		
		protected bool isLogged = false;
		public bool IsLoggedIn {
			get {
				return isLogged;
			}
		}

		protected bool refreshed = false;
		public bool Refreshed {
			get {
				return refreshed;
			}
		}
		
		protected UnityAction loginCallback = null;

		public abstract void LogIn(UnityAction loginCallback);
		public abstract void LogOut();

		public abstract void PostMessage(SocialPostMessageData data);
	}
	
	public abstract class SocialPostMessageData
	{
		public UnityAction<bool> resultFeed = null;
		public SOCIAL_NETWORK_SYSTEM type = SOCIAL_NETWORK_SYSTEM.FACEBOOK;
		
		protected SocialPostMessageData () {}
		
		protected void defaultResultFeed(bool result)
		{
		}
	}
}
