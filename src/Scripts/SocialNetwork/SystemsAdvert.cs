/*
 * Static helpers that map each SOCIAL_NETWORK_SYSTEM value to its display name, library data path,
 * component class and post payload. They also combine the settings' selected systems with the
 * Facebook plugin flag to give the systems actually in use.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Events;


namespace MIVIZA.SocialNetwork {
	#region extensions
	public static class SystemsAdvert
	{
		public static string[] NameSystems
		{
			get{
				// Sizes the array by the number of enum values (four) and fills it by casting each
				// index back to the enum, which relies on the values running 0 to 3 without gaps;
				// i = 2 becomes GOOGLE_PLUS and so "Google Plus".
				string[] nameSystems = new string[Enum.GetValues(typeof(SOCIAL_NETWORK_SYSTEM)).Length];
				for (int i = 0; i < Enum.GetValues(typeof(SOCIAL_NETWORK_SYSTEM)).Length; i++)
				{
					nameSystems[i] = getNameSystem((SOCIAL_NETWORK_SYSTEM)i);
				}
				return nameSystems;
			}
		}
		public static string getNameSystem(SOCIAL_NETWORK_SYSTEM sys)
		{
			switch (sys)
			{
			case SOCIAL_NETWORK_SYSTEM.FACEBOOK: return "Facebook" ;
			case SOCIAL_NETWORK_SYSTEM.GOOGLE_PLUS: return "Google Plus";
			case SOCIAL_NETWORK_SYSTEM.TWITTER: return "Twitter";
			case SOCIAL_NETWORK_SYSTEM.VKONTAKTE: return "Vkontakte";
			default: return "!!!Defoult Manager";
			}
		}

		public static string getDataPathSystem(SOCIAL_NETWORK_SYSTEM sys)
		{
			switch (sys)
			{
			case SOCIAL_NETWORK_SYSTEM.FACEBOOK: return FacebookLIB.DataPath;
			case SOCIAL_NETWORK_SYSTEM.GOOGLE_PLUS: return GooglePlusLIB.DataPath;
			case SOCIAL_NETWORK_SYSTEM.TWITTER: return TwitterLIB.DataPath;
			case SOCIAL_NETWORK_SYSTEM.VKONTAKTE: return VkontakteLIB.DataPath;
			default: return string.Empty;
			}
		}

		/// <summary>
		/// Only Facebook consults a setting; every other network counts as enabled.
		/// </summary>
		public static bool EnablePluginSystem(SOCIAL_NETWORK_SYSTEM sys)
		{
			switch (sys)
			{
			case SOCIAL_NETWORK_SYSTEM.FACEBOOK: return Settings.SocialNetworkSettings.EnableFacebookPlugin;
			}
			return true;
		}

		/// <summary>
		/// Keeps the selected order and drops Facebook when its plugin flag is false; selected
		/// [FACEBOOK, TWITTER] with the flag off yields [TWITTER].
		/// </summary>
		public static List<SOCIAL_NETWORK_SYSTEM> actualSystems
		{
			get {
				List<SOCIAL_NETWORK_SYSTEM> list = new List<SOCIAL_NETWORK_SYSTEM>();
				foreach ( SOCIAL_NETWORK_SYSTEM item in Settings.SocialNetworkSettings.SocialSystems) {
					if (EnablePluginSystem(item))
						list.Add(item);
				}
				return list;
			}
		}

		/// <summary>
		/// Extension method that adds the matching SocialSystem component to systemsContainer; a
		/// value outside the four cases adds nothing and returns null.
		/// </summary>
		public static SocialSystem addSystem(this SocialNetworkController cont, GameObject systemsContainer, SOCIAL_NETWORK_SYSTEM key)
		{
			GameObject newItem = null;
			SocialSystem newSystem = null;
			switch (key)
			{
			case SOCIAL_NETWORK_SYSTEM.FACEBOOK: newSystem = systemsContainer.AddComponent<FacebookSystem>();
				break;
			case SOCIAL_NETWORK_SYSTEM.TWITTER: newSystem = systemsContainer.AddComponent<TwitterSimpleSystem>();
				break;
			case SOCIAL_NETWORK_SYSTEM.VKONTAKTE: newSystem = systemsContainer.AddComponent<VkSystem>();
				break;
			case SOCIAL_NETWORK_SYSTEM.GOOGLE_PLUS: newSystem = systemsContainer.AddComponent<GoogleSystem>();
				break;
			}
			if (newItem != null)
				newItem.transform.SetParent(cont.gameObject.transform);
			return newSystem;
		}
		/// <summary>
		/// Only Facebook and Twitter get a payload; any other type returns null. The builders take
		/// link before caption, the reverse of this method's parameter order, and Twitter receives
		/// no picture.
		/// </summary>
		public static SocialPostMessageData getPostMessageData(SOCIAL_NETWORK_SYSTEM type, UnityAction<bool> resultFeed, string message, string caption = "", string link = "", string pictureURL = "")
		{
			switch (type)
			{
			case SOCIAL_NETWORK_SYSTEM.FACEBOOK: return FacebookPostMessageData.Create(resultFeed, message, link, caption, pictureURL);
			case SOCIAL_NETWORK_SYSTEM.TWITTER: return TwitterPostMessageData.Create(resultFeed, message, link, caption);
			}
			return null;
		}
	}
	#endregion
}
