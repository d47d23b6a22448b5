/*
 * Holds the promo module's editable configuration in one cached settings object and exposes it
 * through static accessors. The private Instance property loads the object from Resources on first
 * use, or creates a fresh in-memory one, and keeps it until RefreshInstance clears the cache.
 * Instance getters and Set methods edit the serialized fields, and each setter writes and calls
 * DirtyEditor only when the value actually changes. The static properties near the end read the
 * same fields through Instance. LoadXml and getSaveXml move most of these fields to and from
 * PromoSaveData, and PromoSystems turns the stored system IDs into PROMO_SYSTEM values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MIVIZA.Common;
using MIVIZA.Promo;

namespace MIVIZA.Promo.Settings
{
	/// <summary>
	/// Settings for the started, static and interstitial promo systems, grouped by field prefix;
	/// the field initializers apply when an object is created, and values stored in a loaded asset
	/// replace them.
	/// </summary>
	public class PromoSettings : AbstactModuleEditorSettings
	{
		/// <summary>
		/// Cached object returned by Instance; null until the first access and again after
		/// RefreshInstance.
		/// </summary>
		private static PromoSettings instance;
		/// <summary>
		/// Selected positions in the started, static and interstitial name lists; the matching Set
		/// methods store any int without checking it against the list length.
		/// </summary>
		[SerializeField]
		int selectedStartedSystemIndex;
		[SerializeField]
		int selectedStaticSystemIndex;
		[SerializeField]
		int selectedInterstutialSystemIndex;

		/// <summary>
		/// Filled from SystemsAdvert.NameSystems when the object is constructed and returned by
		/// ListSystems; the array reference itself is stored, so it is the same array rather than a
		/// copy.
		/// </summary>
		[SerializeField] private string [] listCommerceSystems = SystemsAdvert.NameSystems;
		const string promoSettingsAssetName = "PromoSettings";
		[SerializeField]
		private string localImageFolderPath = "MIVIZA/Promotion/images/";
		[SerializeField]
		private string cacheImageFolder = "images";
		[SerializeField]
		private string[] listStartedSystem = {"None", "StartedDefaultSystem"};
		[SerializeField]
		private string started_nextRoomName = "cr_Splash_Screen";
		[SerializeField]
		private string started_displayGameTitle = "Sherlok Holms";
		[SerializeField]
		private Vector3 started_centerPosition = new Vector3 (300f, 0f, 50f);
		[SerializeField]
		private Vector2 started_sizeBanner = new Vector2(400f, 400f);
		[SerializeField]
		private float started_diapazonSlider = 80f;
		[SerializeField]
		private float started_radiusSlider = 600f;
		[SerializeField]
		private int started_visibleElements = 5;

		[SerializeField]
		private float started_timePause = 0.05f;
		[SerializeField]
		private float started_timeMoved = 0.1f;
		[SerializeField]
		private float started_descDistance = 100f;
		[SerializeField]
		private Vector3 started_descPosition =  new Vector3 (330f, -150f, -5f);
		[SerializeField]
		private int started_descSize = 60;
		[SerializeField]
		private float started_timeDesc = 0.2f;
		[SerializeField]
		private string[] listStaticSystem = {"None", "StaticDefaultSystem"};
		[SerializeField]
		private Vector2 static_sizeBanner = new Vector2(400f, 400f);
		[SerializeField]
		private float static_startDistanse = 600f;
		[SerializeField]
		private Vector2 static_direction = new Vector2 (-1, 0);
		[SerializeField]
		private Vector3 static_position = new Vector3(-1350f, -250f, -20f);
		[SerializeField]
		private float static_timeMoved = 0.3f;
		[SerializeField]
		private string[] listInterstutialSystem = {"None", "InterstutialDefaultSystem"};
		[SerializeField]
		private Vector2 interstutial_sizeBanner = new Vector2 (2048f, 1536f);
		[SerializeField]
		private Vector3 interstutial_position =  new Vector3 (0, 0, -100f);

		/// <summary>
		/// Lazily resolves the shared settings. It first loads the Resources asset named by
		/// promoSettingsAssetName; if nothing is found, or the asset is of another type, the as
		/// cast yields null. In that case a new instance is created with the field initializers
		/// above. That created object is not written to disk, so edits to it last only while the
		/// cache holds it.
		/// </summary>
		private static PromoSettings Instance
		{
			get
			{
				if (instance == null)
				{
					string settingsPath = promoSettingsAssetName;
					instance = Resources.Load(settingsPath) as PromoSettings;
					
					// Nothing found, create one.
					if (instance == null)
					{
						instance = CreateInstance<PromoSettings>();
					}
				}
				
				return instance;
			}
		}
		/// <summary>
		/// Save reuses the same DirtyEditor hook that every Set method and list setter calls on a
		/// change.
		/// </summary>
		protected override void Save ()
		{
			DirtyEditor ();
		}

		#region pathSettings

		public string LocalImageFolderPath
		{
			get { return localImageFolderPath; }
		}
		/// <summary>
		/// Like the other Set methods, this writes and flags a change only when the new value
		/// differs, so repeated calls with the same value do nothing. Strings compare by content,
		/// so null and an empty string count as different.
		/// </summary>
		public void SetLocalImageFolderPath(string value)
		{
			if (localImageFolderPath != value) {
				localImageFolderPath = value;
				DirtyEditor();
			}
		}
		
		public string CacheImageFolder
		{
			get { return cacheImageFolder; }
		}
		public void SetCacheImageFolder(string value)
		{
			if (cacheImageFolder != value) {
				cacheImageFolder = value;
				DirtyEditor();
			}
		}
		#endregion

		#region methods

		public override string[] ListSystems 
		{
			get {
				return listCommerceSystems;
			}
		}
		public int SelectedStartedSystemIndex
		{
			get {
				return selectedStartedSystemIndex;
			}
		}
		public string[] ListStartedSystem
		{ 
			get {
				return listStartedSystem;
			}
			set {
				// Arrays compare by reference here, so assigning a new array with the same names
				// still counts as a change. Editing the existing array in place never reaches this
				// setter. The stored list must not be null, or the Equals call throws.
				if (!listStartedSystem.Equals(value)) {
					listStartedSystem = value;
					DirtyEditor();
				}
			}
		}
		/// <summary>
		/// Accepts any int, including negative values or ones past the end of ListStartedSystem, so
		/// callers must keep the index in range themselves.
		/// </summary>
		public void SetStartedSystemIndex(int index)
		{
			if (selectedStartedSystemIndex != index) {
				selectedStartedSystemIndex = index;
				DirtyEditor();
			}
		}
		#endregion


		#region StartedSettings
		public string StartedSettings_NextRoomName
		{
			get 
			{
				return started_nextRoomName;
			}
		}
		public void SetStartedNextRoomName(string value)
		{
			if (started_nextRoomName != value) {
				started_nextRoomName = value;
				DirtyEditor();
			}
		}
		public string StartedSettings_DisplayGameTitle
		{ 
			get {
				return started_displayGameTitle;
			}
			
		}
		public void SetStartedDisplayGameTitle(string value)
		{
			if (started_displayGameTitle != value) {
				started_displayGameTitle = value;
				DirtyEditor();
			}
		}
		
		public Vector3 StartedSettings_CenterPosition
		{
			get 
			{
				return started_centerPosition;
			}
		}
		/// <summary>
		/// Unity's vector inequality treats vectors within about 1e-5 of each other as equal. A
		/// change of x from 300 to 300.000001 is therefore ignored and not stored.
		/// </summary>
		public void SetStartedCenterPosition(Vector3 value)
		{
			if (started_centerPosition != value) {
				started_centerPosition = value;
				DirtyEditor();
			}
		}
		
		public Vector2 StartedSettings_SizeBanner
		{
			get
			{
				return started_sizeBanner;
			}
		}
		public void SetStartedSizeBanner(Vector2 value)
		{
			if (started_sizeBanner != value) {
				started_sizeBanner = value;
				DirtyEditor();
			}
		}
		public float StartedSettings_DiapazonSlider
		{
			get 
			{
				return started_diapazonSlider;
			}
		}
		/// <summary>
		/// Floats compare exactly, unlike the vector setters, so any different value is stored. NaN
		/// never equals itself, so setting NaN counts as a change on every call.
		/// </summary>
		public void SetStartedDiapazonSlider(float value)
		{
			if (started_diapazonSlider != value) {
				started_diapazonSlider = value;
				DirtyEditor();
			}
		}
		public float StartedSettings_RadiusSlider
		{
			get 
			{
				return started_radiusSlider;
			}
		}
		public void SetStartedRadiusSlider(float value)
		{
			if (started_radiusSlider != value) {
				started_radiusSlider = value;
				DirtyEditor();
			}
		}
		public int StartedSettings_VisibleElements
		{
			get
			{
				return started_visibleElements;
			}
		}
		public void SetStartedVisibleElements(int value)
		{
			if (started_visibleElements != value) {
				started_visibleElements = value;
				DirtyEditor();
			}
		}
		public float StartedSettings_TimePause
		{
			get
			{
				return started_timePause;
			}
		}
		public void SetStartedTimePause(float value)
		{
			if (started_timePause != value) {
				started_timePause = value;
				DirtyEditor();
			}
		}
		public float StartedSettings_TimeMoved
		{
			get 
			{
				return started_timeMoved;
			}
		}
		public void SetStartedTimeMoved(float value)
		{
			if (started_timeMoved != value) {
				started_timeMoved = value;
				DirtyEditor();
			}
		}
		public float StartedSettings_DescDistance
		{
			get
			{
				return started_descDistance;
			}
		}
		public void SetStartedDescDistance(float value)
		{
			if (started_descDistance != value) {
				started_descDistance = value;
				DirtyEditor();
			}
		}
		public Vector3 StartedSettings_DescPosition
		{
			get 
			{
				return started_descPosition;
			}
		}
		public void SetStartedDescPosition(Vector3 value)
		{
			if (started_descPosition != value) {
				started_descPosition = value;
				DirtyEditor();
			}
		}
		public int StartedSettings_DescSize
		{
			get
			{
				return started_descSize;
			}
		}
		public void SetStartedDescSize(int value)
		{
			if (started_descSize != value) {
				started_descSize = value;
				DirtyEditor();
			}
		}
		public float StartedSettings_TimeDesc
		{
			get
			{
				return started_timeDesc;
			}
		}
		public void SetStartedTimeDesc(float value)
		{
			if (started_timeDesc != value) {
				started_timeDesc = value;
				DirtyEditor();
			}
		}
		#endregion

		#region StaticSettings
		public int SelectedStaticSystemIndex
		{
			get {
				return selectedStaticSystemIndex;
			}
		}
		public string[] ListStaticSystem
		{ 
			get 
			{
				return listStaticSystem;
			}
			set 
			{
				if (!listStaticSystem.Equals(value)) {
					listStaticSystem = value;
					DirtyEditor();
				}
			}
		}
		public void SetStaticSystemIndex(int index)
		{
			if (selectedStaticSystemIndex != index) {
				selectedStaticSystemIndex = index;
				DirtyEditor();
			}
		}
		public Vector2 StaticSettings_SizeBanner
		{
			get 
			{
				return static_sizeBanner;
			}
		}
		public void SetStaticSizeBanner(Vector2 value)
		{
			if (static_sizeBanner != value) {
				static_sizeBanner = value;
				DirtyEditor();
			}
		}
		public float StaticSettings_StartDistanse
		{
			get 
			{
				return static_startDistanse;
			}
		}
		public void SetStaticStartDistanse(float value)
		{
			if (static_startDistanse != value) {
				static_startDistanse = value;
				DirtyEditor();
			}
		}
		public Vector2 StaticSettings_Direction
		{
			get 
			{
				return static_direction;
			}
		}
		public void SetStaticDirection(Vector2 value)
		{
			if (static_direction != value) {
				static_direction = value;
				DirtyEditor();
			}
		}
		public Vector3 StaticSettings_Position
		{
			get 
			{
				return static_position;
			}
		}
		public void SetStaticPosition(Vector3 value)
		{
			if (static_position != value) {
				static_position = value;
				DirtyEditor();
			}
		}
		public float StaticSettings_TimeMoved
		{
			get
			{
				return static_timeMoved;
			}
		}
		public void SetStaticTimeMoved(float value)
		{
			if (static_timeMoved != value) {
				static_timeMoved = value;
				DirtyEditor();
			}
		}
		#endregion

		#region InterstutialSettings
		public int SelectedInterstutialSystemIndex
		{
			get {
				return selectedInterstutialSystemIndex;
			}
		}
		public string[] ListInterstutialSystem
		{ 
			get 
			{
				return listInterstutialSystem;
			}
			set 
			{
				if (!listInterstutialSystem.Equals(value)) {
					listInterstutialSystem = value;
					DirtyEditor();
				}
			}
		}
		public void SetInterstutialSystemIndex(int index)
		{
			if (selectedInterstutialSystemIndex != index) {
				selectedInterstutialSystemIndex = index;
				DirtyEditor();
			}
		}
		public Vector2 InterstutialSettings_SizeBanner
		{
			get 
			{
				return interstutial_sizeBanner;
			}
		}
		public void SetInterstutialSizeBanner(Vector2 value)
		{
			if (interstutial_sizeBanner != value) {
				interstutial_sizeBanner = value;
				DirtyEditor();
			}
		}
		public Vector3 InterstutialSettings_Position
		{
			get 
			{
				return interstutial_position;
			}
		}
		public void SetInterstutialPosition(Vector3 value)
		{
			if (interstutial_position != value) {
				interstutial_position = value;
				DirtyEditor();
			}
		}
		#endregion

		/// <summary>
		/// Drops the cached object so the next static access reloads from Resources. Any change
		/// held only in the dropped object, such as one on a created fallback, is lost.
		/// </summary>
		public static void RefreshInstance()
		{
			instance = null;
		}
		/// <summary>
		/// Overwrites the cached settings with a PromoSaveData snapshot, going through Instance, so
		/// the first call may trigger the load-or-create step. Selected indices, the system name
		/// arrays and both folder paths keep their current values. A default-constructed
		/// PromoSaveData would set every int and float here to 0, the strings to empty and the
		/// vectors to zero.
		/// </summary>
		public static void LoadXml(PromoSaveData data)
		{
			// The two lists are assigned by reference, so later changes to data's lists also
			// change the settings.
			Instance.listCheckedSystems = data.listCheckedSystems;
			Instance.listSelectedSystemsID = data.listSelectedSystemsID;
			Instance.interstutial_position = data.interstutial_position;
			Instance.interstutial_sizeBanner = data.interstutial_sizeBanner;
			Instance.started_centerPosition = data.started_centerPosition;
			Instance.started_descDistance = data.started_descDistance;
			Instance.started_descPosition = data.started_descPosition;
			Instance.started_descSize = data.started_descSize;
			Instance.started_diapazonSlider = data.started_diapazonSlider;
			Instance.started_displayGameTitle = data.started_displayGameTitle;
			Instance.started_nextRoomName = data.started_nextRoomName;
			Instance.started_radiusSlider = data.started_radiusSlider;
			Instance.started_sizeBanner = data.started_sizeBanner;
			Instance.started_timeDesc = data.started_timeDesc;
			Instance.started_timeMoved = data.started_timeMoved;
			Instance.started_timePause = data.started_timePause;
			Instance.started_visibleElements = data.started_visibleElements;
			Instance.static_direction = data.static_direction;
			Instance.static_position = data.static_position;
			Instance.static_sizeBanner = data.static_sizeBanner;
			Instance.static_startDistanse = data.static_startDistanse;
			Instance.static_timeMoved = data.static_timeMoved;
			DirtyEditor();
		}
		/// <summary>
		/// Builds a snapshot for saving. The two lists are copied item by item into new lists, so
		/// editing the returned data does not touch the settings; the value fields are copied
		/// directly. It fills the same named fields that LoadXml reads back.
		/// </summary>
		public static PromoSaveData getSaveXml()
		{
			List<int> idSelectedSystem = new List<int> ();
			foreach (var item in Instance.ListSelectedSystemsID) {
				idSelectedSystem.Add(item);
			}		
			List<bool> checkedSystem = new List<bool> ();
			foreach (var item in Instance.listCheckedSystems) {
				checkedSystem.Add(item);
			}
			PromoSaveData data = new PromoSaveData {
				listCheckedSystems = checkedSystem, listSelectedSystemsID = idSelectedSystem,
				interstutial_position = Instance.interstutial_position, interstutial_sizeBanner = Instance.interstutial_sizeBanner,
				started_centerPosition = Instance.started_centerPosition, started_descDistance = Instance.started_descDistance,
				started_descPosition = Instance.started_descPosition, started_descSize = Instance.started_descSize,
				started_diapazonSlider = Instance.started_diapazonSlider, started_displayGameTitle = Instance.started_displayGameTitle,
				started_nextRoomName = Instance.started_nextRoomName, started_radiusSlider = Instance.started_radiusSlider,
				started_sizeBanner = Instance.started_sizeBanner, started_timeDesc = Instance.started_timeDesc,
				started_timeMoved = Instance.started_timeMoved, started_timePause = Instance.started_timePause,
				started_visibleElements = Instance.started_visibleElements, static_direction = Instance.static_direction,
				static_position = Instance.static_position, static_sizeBanner = Instance.static_sizeBanner,
				static_startDistanse = Instance.static_startDistanse, static_timeMoved = Instance.static_timeMoved
			};
			return data;
		}

		/// <summary>
		/// These three flags read members of the base settings class through Instance, so reading
		/// them may load the settings first.
		/// </summary>
		public static bool EnableModule
		{
			get{
				return Instance.IsModule;
			}
		}
		public static bool IsDebugModule
		{
			get{
				return Instance.isDebug;
			}
		}
		public static bool EnableUpdateModule
		{
			get{
				return Instance.IsUpdateModule;
			}
		}

		/// <summary>
		/// Builds a new list on each read, casting every stored ID to PROMO_SYSTEM in order. An ID
		/// with no matching enum member still casts and gives an unnamed enum value. For example,
		/// IDs [0, 2] give the members whose values are 0 and 2.
		/// </summary>
		public static List<PROMO_SYSTEM> PromoSystems
		{
			get{
				List<PROMO_SYSTEM> listSystems = new List<PROMO_SYSTEM> ();
				for(int i = 0; i < Instance.ListSelectedSystemsID.Count; i++) {
					listSystems.Add((PROMO_SYSTEM) Instance.ListSelectedSystemsID[i]);
				}
				return listSystems;
			}
		}

		/// <summary>
		/// Assembles a start-game statistics request on each read. The device's unique identifier
		/// from SystemInfo and the game's version, platform, store, paid type and ID from
		/// MelnoniaServerSettings are appended as query parameters. These are followed by an empty
		/// token and fixed values for the remaining parameters.
		/// </summary>
		public static string UpdateParams
		{
			get{
				string requestString = string.Empty;
				requestString += "http://stats.example/game/stats.php?cmd=start_game";
				requestString += "&udid=" + SystemInfo.deviceUniqueIdentifier;
				requestString += "&version=" + MIVIZA.Settings.MelnoniaServerSettings.VersionGame;
				requestString += "&platform=" + MIVIZA.Settings.MelnoniaServerSettings.namePlatform;
				requestString += "&store=" + MIVIZA.Settings.MelnoniaServerSettings.nameStore;
				requestString += "&game_type=" + MIVIZA.Settings.MelnoniaServerSettings.PaidType;
				requestString += "&game_id=" + MIVIZA.Settings.MelnoniaServerSettings.GameID;
				requestString += "&token=";
				requestString += "&lang=" + "EN";
				requestString += "&region=" + "UA";
				requestString += "&timezone=" + "-5";
				requestString += "&device=" + "iPhone4%2C1";
				requestString += "&scr=" + "640x960";
				return requestString;
			}
		}
		public static string ImageFolderPath
		{
			get{
				return Instance.LocalImageFolderPath;
			}
		}

		/// <summary>
		/// Falls back to the fixed resource path only when pathMainXML equals string.Empty. A null
		/// pathMainXML is not equal to it, so it is returned as null.
		/// </summary>
		public static string MainXmlFile
		{
			get{
				if (Instance.pathMainXML != string.Empty ) {
					return Instance.pathMainXML;
				}
				return "MIVIZA/Promotion/promo_data";
			}
		}
		
		/// <summary>
		/// The static properties from here on forward to the matching instance getters, so reading
		/// any of them may load or create the settings object first.
		/// </summary>
		public static string Started_NextRoomName 
		{
			get{
				return Instance.StartedSettings_NextRoomName;
			}
		}
		public static string Started_DisplayGameTitle
		{
			get{
				return Instance.StartedSettings_DisplayGameTitle;
			}
		}	
		public static Vector3 Started_CenterPosition
		{
			get{
				return Instance.StartedSettings_CenterPosition;
			}
		}	
		public static Vector2 Started_SizeBanner
		{
			get{
				return Instance.StartedSettings_SizeBanner;
			}
		}
		public static float Started_RadiusSlider
		{
			get{
				return Instance.StartedSettings_RadiusSlider;
			}
		}
		public static float Started_DiapazonSlider
		{
			get{
				return Instance.StartedSettings_DiapazonSlider;
			}
		}
		public static int Started_VisibleElements
		{
			get{
				return Instance.StartedSettings_VisibleElements;
			}
		}
		public static float Started_TimeMoved
		{
			get{
				return Instance.StartedSettings_TimeMoved;
			}
		}
		public static float Started_TimePause
		{
			get{
				return Instance.StartedSettings_TimePause;
			}
		}
		public static float Started_DescDistance
		{
			get{
				return Instance.StartedSettings_DescDistance;
			}
		}
		public static Vector3 Started_DescPosition
		{
			get {
				return Instance.StartedSettings_DescPosition;
			}
		}
		public static int Started_DescSize
		{
			get{
				return Instance.StartedSettings_DescSize;
			}
		}
		public static float Started_TimeDesc
		{
			get {
				return Instance.StartedSettings_TimeDesc;
			}
		}

		public static Vector2 Static_SizeBanner
		{
			get{
				return Instance.StaticSettings_SizeBanner;
			}
		}
		public static float Static_StartDistanсe
		{
			get{
				return Instance.StaticSettings_StartDistanse;
			}
		}
		public static Vector2 Static_Direction
		{
			get{
				return Instance.StaticSettings_Direction;
			}
		}
		public static Vector3 Static_Position
		{
			get{
				return Instance.StaticSettings_Position;
			}
		}
		public static float Static_TimeMoved
		{
			get{
				return Instance.StaticSettings_TimeMoved;
			}
		}
		
		public static Vector2 Interstutial_SizeBanner
		{
			get{
				return Instance.InterstutialSettings_SizeBanner;
			}
		}
		public static Vector3 Interstutial_Position
		{
			get {
				return Instance.InterstutialSettings_Position;
			}
		}

		private static void DirtyEditor()
		{
		}
	}
	/// <summary>
	/// Plain snapshot exchanged by LoadXml and getSaveXml, with field names mirroring the ones they
	/// are copied to and from. Numeric fields start at 0, lists start empty, and strings start
	/// empty rather than null.
	/// </summary>
	public class PromoSaveData
	{
		public List<int> listSelectedSystemsID = new List<int > ();
		public List<bool> listCheckedSystems = new List<bool>();
		public string started_nextRoomName = string.Empty;
		public string started_displayGameTitle = string.Empty;
		public Vector3 started_centerPosition = Vector3.zero;
		public Vector2 started_sizeBanner = Vector2.zero;
		public float started_diapazonSlider;
		public float started_radiusSlider; 
		public int started_visibleElements;
		public float started_timePause;
		public float started_timeMoved;
		public float started_descDistance;
		public Vector3 started_descPosition = Vector3.zero;
		public int started_descSize;
		public float started_timeDesc;
		
		public Vector2 static_sizeBanner = Vector2.zero;
		public float static_startDistanse;
		public Vector2 static_direction = Vector2.zero;
		public Vector3 static_position = Vector3.zero;
		public float static_timeMoved;
		
		public Vector2 interstutial_sizeBanner = Vector2.zero;
		public Vector3 interstutial_position = Vector3.zero;
	}

}
