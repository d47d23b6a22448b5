/*
 * Keeps the social module's editable settings in one ScriptableObject loaded from Resources, and
 * exposes them to runtime code through static read-only properties. Every static accessor goes
 * through the lazily cached Instance, so the first read loads the asset and later reads reuse it
 * until RefreshInstance drops the cache. LoadXml and getSaveXml move the same set of fields
 * between the asset and a plain SocialNetworkSaveData object. SocialNetworkSettingsGetter turns
 * the enabled module and its selected systems into a SocialData description.
 */
using UnityEngine;
using MIVIZA.Common;
using System.Collections.Generic;
using SimpleJSON;
using MIVIZA.SocialNetwork;

namespace MIVIZA.SocialNetwork.Settings {
	public class SocialNetworkSettings : AbstactModuleEditorSettings {
		#region Asset operations
		const string socialNetworkSettingsAssetName = "SocialNetworkSettings";
		static SocialNetworkSettings instance;
		
		/// <summary>
		/// Loads the asset named SocialNetworkSettings from Resources on first use; when none
		/// exists it falls back to a fresh in-memory instance holding the field defaults below,
		/// which this code does not save as an asset. The result stays cached in the static field
		/// until RefreshInstance clears it.
		/// </summary>
		static SocialNetworkSettings Instance {
			get {
				if (instance == null) {
					string path = socialNetworkSettingsAssetName;
					
					instance = Resources.Load(path) as SocialNetworkSettings;
					if (instance == null) {
						SocialNetworkSettings asset = ScriptableObject.CreateInstance<SocialNetworkSettings>();
						instance = asset;
					}
				}
				return instance;
			}
		}
		protected override void Save()
		{
			DirtyEditor();
		}
		#endregion
		#region overhat methods
		/// <summary>
		/// One display name per SOCIAL_NETWORK_SYSTEM value, indexed by the enum's numeric value,
		/// so index 2 is the Google Plus entry.
		/// </summary>
		[SerializeField]
		private string[] listSocialNetworkSystems = SystemsAdvert.NameSystems;

		public override string[] ListSystems {
			get {
				return listSocialNetworkSystems;
			}
		}
		/// <summary>
		/// When false, SystemsAdvert.EnablePluginSystem reports Facebook as disabled, which drops
		/// it from SystemsAdvert.actualSystems but not from SocialSystems.
		/// </summary>
		[SerializeField]
		private bool facebook_IsPlugin = true;
		public bool Facebook_IsPlugin {get{return facebook_IsPlugin;}}
		/// <summary>
		/// Each setter assigns and calls DirtyEditor only when the value actually differs, so
		/// passing the current value again does not call DirtyEditor; the Set methods below follow
		/// the same pattern.
		/// </summary>
		public void SetFacebook_IsPlugin(bool value)
		{
			if(facebook_IsPlugin != value)
			{
				facebook_IsPlugin = value;
				DirtyEditor();
			}
		}
		[SerializeField]
		private string facebook_id = "YOUR_FACEBOOK_APP_ID";
		public string Facebook_ID {get{return facebook_id;}}
		public void SetFacebook_ID(string value)
		{
			if(facebook_id != value)
			{
				facebook_id = value;
				DirtyEditor();
			}
		}
		[SerializeField]
		private string facebook_defaultLink = "http://www.barnesandnoble.com/w/?ean=2940147275962";
		public string Facebook_FeedDefaultLink {get{return facebook_defaultLink;}}
		public void SetFacebook_FeedDefaultLink(string value)
		{
			if(facebook_defaultLink != value)
			{
				facebook_defaultLink = value;
				DirtyEditor();
			}
		}
		[SerializeField]
		private string facebook_defaultName = "Sherlok Holms Adventure";
		public string Facebook_FeedDefaultName {get{return facebook_defaultName;}}
		public void SetFacebook_FeedDefaultName(string value)
		{
			if(facebook_defaultName != value)
			{
				facebook_defaultName = value;
				DirtyEditor();
			}
		}
		[SerializeField]
		private string facebook_defaultCaption = "Level Up";
		public string Facebook_FeedDefaultCaption {get{return facebook_defaultCaption;}}
		public void SetFacebook_FeedDefaultCaption(string value)
		{
			if(facebook_defaultCaption != value)
			{
				facebook_defaultCaption = value;
				DirtyEditor();
			}
		}
		[SerializeField]
		private string facebook_defaultMessage = "My level in Sherlok Holms 5!";
		public string Facebook_FeedDefaultMessage {get{return facebook_defaultMessage;}}
		public void SetFacebook_FeedDefaultMessage(string value)
		{
			if(facebook_defaultMessage != value)
			{
				facebook_defaultMessage = value;
				DirtyEditor();
			}
		}
		[SerializeField]
		private string facebook_defaultIcon = "http://banners.example/sherlok/icon_facebook.png";
		public string Facebook_FeedDefaultIcon {get{return facebook_defaultIcon;}}
		public void SetFacebook_FeedDefaultIcon(string value)
		{
			if(facebook_defaultIcon != value)
			{
				facebook_defaultIcon = value;
				DirtyEditor();
			}
		}
		[SerializeField]
		private string twitter_id = string.Empty;
		public string Twitter_ID {get{return twitter_id;}}
		public void SetTwitter_ID(string value)
		{
			if(twitter_id != value)
			{
				twitter_id = value;
				DirtyEditor();
			}
		}
		[SerializeField]
		private string vk_id = string.Empty;
		public string Vk_ID {get{return vk_id;}}
		public void SetVk_ID(string value)
		{
			if(vk_id != value)
			{
				vk_id = value;
				DirtyEditor();
			}
		}
		[SerializeField]
		private string googlePlus_id = string.Empty;
		public string GooglePlus_ID {get{return googlePlus_id;}}
		public void SetGooglePlus_ID(string value)
		{
			if(googlePlus_id != value)
			{
				googlePlus_id = value;
				DirtyEditor();
			}
		}
		/// <summary>
		/// Clears the cache so the next static read reloads the asset from Resources, or creates a
		/// new default instance if it is still missing.
		/// </summary>
		public static void RefreshInstance()
		{
			instance = null;
		}


		/// <summary>
		/// Writes every saved field straight into the instance fields, bypassing the Set methods,
		/// and calls DirtyEditor once at the end. Facebook_IsPlugin has no counterpart in
		/// SocialNetworkSaveData and keeps its current value.
		/// </summary>
		public static void LoadXml(SocialNetworkSaveData data)
		{
			Instance.listCheckedSystems = data.listCheckedSystems;
			Instance.listSelectedSystemsID = data.listSelectedSystemsID;
			
			Instance.facebook_id = data.facebook_id;
			Instance.facebook_defaultCaption = data.facebook_defaultCaption;
			Instance.facebook_defaultIcon = data.facebook_defaultIcon;
			Instance.facebook_defaultLink = data.facebook_defaultLink;
			Instance.facebook_defaultMessage = data.facebook_defaultMessage;
			Instance.facebook_defaultName = data.facebook_defaultName;
			Instance.googlePlus_id = data.googlePlus_id;
			Instance.twitter_id = data.twitter_id;
			Instance.vk_id = data.vk_id;
			DirtyEditor();
		}
		/// <summary>
		/// Builds a detached snapshot: both lists are copied element by element into new lists, so
		/// later edits to the settings do not change the returned data. The strings mirror exactly
		/// the fields LoadXml restores.
		/// </summary>
		public static SocialNetworkSaveData getSaveXml()
		{
			List<int> listSelectedSystemsID = new List<int>();
			foreach ( int item in Instance.ListSelectedSystemsID) {
				listSelectedSystemsID.Add(item);
			}
			List<bool> listCheckedSystems = new List<bool>();
			foreach ( bool item in Instance.listCheckedSystems) {
				listCheckedSystems.Add(item);
			}
			SocialNetworkSaveData data = new SocialNetworkSaveData();
			data.listCheckedSystems = listCheckedSystems;
			data.listSelectedSystemsID = listSelectedSystemsID;
			
			data.facebook_id = Instance.facebook_id;
			data.facebook_defaultCaption = Instance.facebook_defaultCaption;
			data.facebook_defaultIcon = Instance.facebook_defaultIcon;
			data.facebook_defaultLink = Instance.facebook_defaultLink;
			data.facebook_defaultMessage = Instance.facebook_defaultMessage;
			data.facebook_defaultName = Instance.facebook_defaultName;
			data.googlePlus_id = Instance.googlePlus_id;
			data.twitter_id = Instance.twitter_id;
			data.vk_id = Instance.vk_id;
			return data;
		}
		#endregion
		#region actual settings
		public static bool EnableModule {
			get {
				return Instance.IsModule;
			}
		}
		public static bool IsDebugModule {
			get {
				return Instance.isDebug;
			}
		}
		public static bool EnableUpdateModule {
			get {
				return Instance.IsUpdateModule;
			}
		}
		/// <summary>
		/// Casts each stored ID to the enum in stored order and builds a new list on every read;
		/// stored IDs [0, 3] give FACEBOOK then VKONTAKTE. No plugin flag is applied here, unlike
		/// SystemsAdvert.actualSystems.
		/// </summary>
		public static List<SOCIAL_NETWORK_SYSTEM> SocialSystems
		{
			get {
				List<SOCIAL_NETWORK_SYSTEM> list = new List<SOCIAL_NETWORK_SYSTEM>();
				for (int i = 0; i < Instance.ListSelectedSystemsID.Count; i++)
				{
					list.Add((SOCIAL_NETWORK_SYSTEM)Instance.ListSelectedSystemsID[i]);
				}
				return list;
			}
		}
		public static bool EnableFacebookPlugin {
			get {
				return Instance.Facebook_IsPlugin;
			}
		}
		public static string FacebookID {
			get {
				return Instance.Facebook_ID;
			}
		}
		public static string FacebookDefaultLink {
			get {
				return Instance.Facebook_FeedDefaultLink;
			}
		}
		public static string FacebookDefaultName {
			get {
				return Instance.Facebook_FeedDefaultName;
			}
		}
		public static string FacebookDefaultCaption {
			get {
				return Instance.Facebook_FeedDefaultCaption;
			}
		}
		public static string FacebookDefaultMessage {
			get {
				return Instance.Facebook_FeedDefaultMessage;
			}
		}
		public static string FacebookDefaultIcon {
			get {
				return Instance.Facebook_FeedDefaultIcon;
			}
		}
		#endregion
		private static void DirtyEditor()
		{
		}
	}
	#region serialization services
	/// <summary>
	/// Its fields default to empty strings and empty lists rather than the asset's own defaults, so
	/// passing a freshly constructed instance to LoadXml blanks the Facebook feed texts.
	/// </summary>
	public class SocialNetworkSaveData {
		// Settings
		public bool enableModule;
		
		// ListSystems
		public List<int>			listSelectedSystemsID = new List<int>();
		public List<bool>			listCheckedSystems = new List<bool>();
		public string facebook_id = string.Empty;
		public string facebook_defaultLink = string.Empty;
		public string facebook_defaultName = string.Empty;
		public string facebook_defaultCaption = string.Empty;
		public string facebook_defaultMessage = string.Empty;
		public string facebook_defaultIcon = string.Empty;
		public string twitter_id = string.Empty;
		public string vk_id = string.Empty;
		public string googlePlus_id = string.Empty;
		
	}
	
	public class SocialNetworkSettingsGetter {
		/// <summary>
		/// Returns null when the module is disabled, so callers must read null as the module being
		/// off. Otherwise it emits one SettingsSocialNetworkSystem per entry of SocialSystems, in
		/// the same order, each tagged with the given platform and the network's numeric value;
		/// because it uses SocialSystems, a selected Facebook is included even when its plugin flag
		/// is off.
		/// </summary>
		public static ModuleSettings getSettings(PLATFORM platform)
		{
			if (!SocialNetworkSettings.EnableModule) return null;
			SocialData settings = new SocialData(platform);
			settings.EnableUpdate = SocialNetworkSettings.EnableUpdateModule;
			// create social network systems
			foreach (var data in SocialNetworkSettings.SocialSystems)
			{
				SettingsSocialNetworkSystem s = new SettingsSocialNetworkSystem();
				s.Platform = platform;
				s.TypeSystem = (int)data;
				settings.ListSystems.Add(s);
			}
			return settings;
		}
	}
	#endregion
}
