/*
 * Holds the game's session state: the game mode, the chapter, search results and counters, and
 * room ids. Part of it is saved under one key through SaveManager. GameState sends GameStateParam
 * snapshots through MessageSender when the mode is set. GameStateAgent is a singleton that
 * survives scene loads; on each level load it sends state-changed messages and records search
 * rooms, and it runs post-room reward processing in the next Update when the search reward flag is
 * set. WindowState keeps a list of open window names, and GameStateChangedHandler passes
 * state-changed messages on to its assigned action.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Veltafen.DataResources;

using UnityEngine;

namespace Veltafen
{
	/// <summary>
	/// Only gameMode, currentChapter, lastSearchResultStatus, searchCounter, prevRoomId and
	/// playersUpdateTime are saved. Every other field, including lastSearchRoomId and the search
	/// reward flag, lives only in memory.
	/// </summary>
	public class GameState : ISaveableObject, ISaveable<GameState.SaveInfo>
	{
		#region private fields

		private bool inputLocked;
		private GameMode gameMode;
		private int currentChapter = 1;
		private int searchCounter;
		private int prevRoomId = -1;
		private int lastSearchRoomId = -1;
		private SearchResultStatus lastSearchResultStatus; // результат последнего посещения комнаты
		private bool searchRewardFlag = false; // флаг последнего поиска
		/// <summary>
		/// Left null until ResetState, SetGeneratedCollectionsElements or
		/// ResetGeneratedCollectionsElements runs, so the getter can return null before then.
		/// </summary>
		private List<CollectionElementData> generatedCollectionsElements;
		private float searchTime;
		private int totalSerachObjects = 0;
		private int foundedSearchObjects = 0;
		private int searchLocation = 0;
		private string lastHelpedPatient = string.Empty;
		private string lastChargedCollection = string.Empty;

		/// <summary>
		/// This is the value used before any update, and ResetState restores the same value.
		/// </summary>
		private DateTime playersUpdateTime = new DateTime( 1900, 1, 1, 1, 1, 1 );
		#endregion

		#region public methods

		public GameState()
		{
		}

		public bool IsInputLocked()
		{
			return inputLocked;
		}

		public void SetInputLocked( bool st )
		{
			inputLocked = st;
		}

		/// <summary>
		/// Resets the saved fields but does not call Save, so the stored data stays as it was until
		/// the next Save, for example through SetChapter. inputLocked is not touched.
		/// </summary>
		public void ResetState()
		{
			gameMode = GameMode.normal;
			currentChapter = 1;
			searchCounter = 0;
			prevRoomId = -1;
			lastSearchRoomId = -1;
			playersUpdateTime = new DateTime( 1900, 1, 1, 1, 1, 1 );
			lastHelpedPatient = string.Empty;

			lastSearchResultStatus = SearchResultStatus.fail;
			searchRewardFlag = false;
			generatedCollectionsElements = new List<CollectionElementData>();
			searchTime = 0f;

			totalSerachObjects = 0;
			foundedSearchObjects = 0;
			searchLocation = 0;
			lastChargedCollection = string.Empty;
		}

		/// <summary>
		/// Builds two columns per row, each value right-aligned in 20 characters. The last row has
		/// no trailing newline.
		/// </summary>
		public string GetDebugString()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat( "Game mode           : {0,20}  Current chapter    : {1,20}", gameMode, currentChapter );
			sb.AppendLine();
			sb.AppendFormat( "Search counter      : {0,20}  Prev room id       : {1,20}", searchCounter, prevRoomId );
			sb.AppendLine();
			sb.AppendFormat( "Last search room id : {0,20}  Last search status : {1,20}", lastSearchRoomId, lastSearchResultStatus );
			sb.AppendLine();
			sb.AppendFormat( "Search reward flag  : {0,20}  Search time        : {1,20}", searchRewardFlag, searchTime );
			sb.AppendLine();
			sb.AppendFormat( "Total s. objs.      : {0,20}  Founded s. objs    : {1,20}", totalSerachObjects, foundedSearchObjects );
			sb.AppendLine();
			sb.AppendFormat( "Search location     : {0,20}", searchLocation );

			return sb.ToString();
		}

		public void SetTotalSearchObjects( int n ) { totalSerachObjects = n; }
		public void SetFoundedSearchObjects( int n ) { foundedSearchObjects = n; }
		public int GetTotalSearchObjects() { return totalSerachObjects; }
		public int GetFoundedSearchObjects() { return foundedSearchObjects; }

		public string GetLastHelpedPatient() { return lastHelpedPatient; }
		public void SetLastHelpedPatient( string pId ) { lastHelpedPatient = pId; }

		/// <summary>
		/// Any value of 0 or below, including the -1 default, is replaced with 15 and stored. The
		/// getter therefore changes state, and the first call after ResetState returns 15.
		/// </summary>
		public int GetPrevRoomId()
		{
			if ( prevRoomId <= 0 ) {
				prevRoomId = 15;
			}
			return prevRoomId;
		}

		public void SetPrevRoomId( int id )
		{
			prevRoomId = id;
		}

		/// <summary>
		/// Only exactly 0 is corrected to 1 and stored; negative chapters pass through unchanged.
		/// </summary>
		public int GetChapter()
		{
			if ( currentChapter == 0 ) {
				currentChapter = 1;
			}

			return currentChapter;
		}

		/// <summary>
		/// Saves at once, which also writes every other saved field as it is now.
		/// </summary>
		public void SetChapter( int ch )
		{
			currentChapter = ch;
			Save();
		}

		public void SetSearchRewardFlag()
		{
			searchRewardFlag = true;
		}

		public void ResetSearchRewardFlag()
		{
			searchRewardFlag = false;
		}

		public bool GetSearchRewardFlag()
		{
			return searchRewardFlag;
		}

		/// <summary>
		/// Stores the caller's list reference, so later changes the caller makes to that list show
		/// up here.
		/// </summary>
		public void SetGeneratedCollectionsElements( List<CollectionElementData> elements )
		{
			generatedCollectionsElements = elements;
		}

		public List<CollectionElementData> GetGeneratedCollectionElements()
		{
			return generatedCollectionsElements;
		}

		public void ResetGeneratedCollectionsElements()
		{
			generatedCollectionsElements = new List<CollectionElementData>();
		}

		public void SetSearchTime( float t )
		{
			searchTime = t;
		}

		public float GetSearchTime()
		{
			return searchTime;
		}

		public void ResetSearchTime()
		{
			searchTime = 0;
		}

		public void SetSearchLocation( int location_id )
		{
			searchLocation = location_id;
		}

		public int GetSearchLocation()
		{
			return searchLocation;
		}

		public void ResetSearchLocation()
		{
			// Uses -1, while ResetState sets this field to 0.
			searchLocation = -1;
		}

		public SearchResultStatus GetLastSearchResultStatus()
		{
			return lastSearchResultStatus;
		}

		/// <summary>
		/// Each call with success increments searchCounter, even if the status was already success,
		/// and does not save.
		/// </summary>
		public void SetLastSearchResultStatus( SearchResultStatus status )
		{
			lastSearchResultStatus = status;
			if ( lastSearchResultStatus == SearchResultStatus.success ) {
				IncrementSearchCounter();
			}
		}

		public int GetSearchCounter()
		{
			return searchCounter;
		}

		/// <summary>
		/// Raises the local counter first, then increases the counters of running story quests.
		/// </summary>
		private void IncrementSearchCounter()
		{
			searchCounter++;
			Res.GetQuestManager().IncreaseCounterOnRunningStoryQuests();
		}

		public int GetLastSearchRoomId()
		{
			return lastSearchRoomId;
		}

		public void SetLastSearchRoomId( int id )
		{
			lastSearchRoomId = id;
		}

		public GameMode GetGameMode()
		{
			return gameMode;
		}


		/// <summary>
		/// Returns true only when the key exists and its stored int is exactly 1.
		/// </summary>
		public bool IsStoryAllreadyRestarted()
		{
			if ( SaveManager.HasKey( "RESTART_BUTTON_ALLREADY_WAS_USED" ) ) {
				if ( SaveManager.GetInt( "RESTART_BUTTON_ALLREADY_WAS_USED", 0 ) == 1 )
					return true;
			}
			return false;
		}


		public string GetLastChargedCollection() { return lastChargedCollection; }
		public void SetLastChargedCollection( string lastChargedCollection ) { this.lastChargedCollection = lastChargedCollection; }

		public DateTime GetPlayersUpdateTime() { return playersUpdateTime; }
		/// <summary>
		/// Saves at once, unlike most setters here.
		/// </summary>
		public void SetPlayersUpdateTime( DateTime dt )
		{
			playersUpdateTime = dt;
			Save();
		}

		#endregion

		#region Save Payers Stats Update Date

		public LocationType GetLocationType()
		{
			return Res.GetLocationManager().GetLocationType( Singleton<SceneManager>.GetSingleton( false ).GetSceneId() );
		}

		#endregion

		#region Game Mode Support

		/// <summary>
		/// The state-changed message is sent on every call, even when the mode is unchanged. The
		/// mode-changed message is sent only on a real change, with the new mode first and the old
		/// mode second. Nothing is saved.
		/// </summary>
		public void SetGameMode( GameMode gm )
		{
			GameMode tmp = gameMode;
			gameMode = gm;

			MessageSender.SendGameStateChangedMessage( GetStateParam() );

			if ( tmp != gameMode ) {
				MessageSender.SendGameModeChangedMessage( gameMode, tmp );
			}
		}

		#endregion
		/// <summary>
		/// GameMode and LocationType are read through Game.GetGameState() rather than this
		/// instance; the other values come from this instance's fields. LastSearchRoomId is not
		/// set, so it stays 0.
		/// </summary>
		public GameStateParam GetStateParam()
		{
			return new GameStateParam()
				{
					GameMode = Game.GetGameState().GetGameMode(),
					LocationType = Game.GetGameState().GetLocationType(),
					PlayersUpdateTime = playersUpdateTime,
					SearchStatus = lastSearchResultStatus,
					SearchCounter = searchCounter,
					Chapter = currentChapter,
					PrevRoom = prevRoomId,
				};
		}

		#region Save/Load

		/// <summary>
		/// Serialized form of the saved fields; the update time is kept as a string.
		/// </summary>
		public class SaveInfo
		{
			public GameMode gameMode;
			public string playersUpdateTime;
			public SearchResultStatus lastSearchResultStatus;
			public int searchCounter;
			public int chapter;
			public int prevRoom;
		}

		public SaveInfo GetSaveable()
		{
			var res = new SaveInfo();
			res.gameMode = gameMode;
			// DateTime.ToString uses the current culture, and Load reads it back with
			// DateTime.Parse, so the round trip relies on the same culture.
			res.playersUpdateTime = playersUpdateTime.ToString();
			res.lastSearchResultStatus = lastSearchResultStatus;
			res.searchCounter = searchCounter;
			res.chapter = currentChapter;
			res.prevRoom = prevRoomId;

			return res;
		}

		public string GetSaveKey()
		{
			return "GAME_STATE";
		}

		public void Save()
		{
			SaveManager.Save( this );
		}

		/// <summary>
		/// When no data is found, the fields keep their current values. DateTime.Parse throws
		/// FormatException if the stored string cannot be parsed.
		/// </summary>
		public void Load()
		{
			var data = SaveManager.Load( this );
			if ( data != null ) {
				gameMode = data.gameMode;
				currentChapter = data.chapter;
				lastSearchResultStatus = data.lastSearchResultStatus;
				searchCounter = data.searchCounter;
				prevRoomId = data.prevRoom;
				playersUpdateTime = DateTime.Parse( data.playersUpdateTime );
			}
		}

		#endregion
	}

	/// <summary>
	/// A plain snapshot passed to GameStateChangedHandler listeners.
	/// </summary>
	public class GameStateParam
	{
		public GameStateParam()
		{
		}

		public GameMode GameMode { get; set; }

		public LocationType LocationType { get; set; }

		public DateTime PlayersUpdateTime { get; set; }

		public int LastSearchRoomId { get; set; }

		public SearchResultStatus SearchStatus { get; set; }

		public int SearchCounter { get; set; }

		public int Chapter { get; set; }

		public int PrevRoom { get; set; }
	}

	/// <summary>
	/// The list allows duplicate names. RemoveWindow drops only the first match, and ExistWindow
	/// compares with ordinal string equality.
	/// </summary>
	public class WindowState
	{
		#region private fields

		private List<string> windows;

		#endregion

		#region public methods

		public WindowState()
		{
			windows = new List<string>();
		}

		public bool ExistWindows()
		{
			return ( windows.Count != 0 ) ? true : false;
		}

		public bool ExistWindow( string name )
		{
			foreach ( string window in windows ) {
				if ( window == name ) {
					return true;
				}
			}

			return false;
		}

		public void AddWindow( string wndName )
		{
			windows.Add( wndName );
		}

		public void RemoveWindow( string wndName )
		{
			windows.Remove( wndName );
		}

		public void RemoveAllWindows()
		{
			// Replaces the list instead of clearing it, so a list obtained earlier from GetWindows
			// keeps its old contents.
			windows = new List<string>();
		}

		/// <summary>
		/// Writes each window name followed by Environment.NewLine into the given GUIText.
		/// </summary>
		public void PrintAllWindows( ref GUIText gt )
		{
			string result = string.Empty;

			foreach ( string wnd in windows ) {
				result += wnd + Environment.NewLine;
			}
			gt.text = result;
		}

		public string GetWindowsString()
		{
			StringBuilder sb = new StringBuilder();
			foreach ( string wnd in windows ) {
				sb.Append( wnd );
				sb.AppendLine();
			}
			return sb.ToString();
		}

		public List<string> GetWindows() { return windows; }

		#endregion
	}

	public class GameStateAgent : Singleton<GameStateAgent>
	{
		LocationType m_PrevLocationType;
		bool m_AwakeCompleted;
		bool m_RewardFlag;

		#region Unity Override Function

		/// <summary>
		/// Because the flag is static and never reset, only the first instance is kept across scene
		/// loads. Every later instance destroys itself in Awake.
		/// </summary>
		static bool started = false;
		void Awake()
		{
			if ( !started ) {
				started = true;

				DontDestroyOnLoad( gameObject );
				m_AwakeCompleted = true;
			}
			else {
				Destroy( gameObject );
				return;
			}

		}

		/// <summary>
		/// Does nothing until the game is initialized and a SceneManager exists. m_PrevLocationType
		/// starts at the enum's default, so a first load of that type sends no change message.
		/// Loading a search room from another type sends two state-changed messages: one for the
		/// type change and one after recording the room id.
		/// </summary>
		void OnLevelWasLoaded( int lvl )
		{
			if ( !Singleton<GameController>.GetSingleton( false ).GameInitialized
				|| Singleton<SceneManager>.GetSingleton( false ) == null ) {
				return;
			}

			if ( m_AwakeCompleted ) {
				LocationType newLocationType = Res.GetLocationManager().GetLocationType( Singleton<SceneManager>.GetSingleton( false ).GetSceneId() );
				if ( newLocationType != m_PrevLocationType ) {
					m_PrevLocationType = newLocationType;
					MessageSender.SendGameStateChangedMessage( Game.GetGameState().GetStateParam() );
				}

				if ( newLocationType == LocationType.search ) {
					if ( Game.GetGameState() != null ) {
						Game.GetGameState().SetLastSearchRoomId( Singleton<SceneManager>.GetSingleton( false ).GetSceneId() );
						MessageSender.SendGameStateChangedMessage( Game.GetGameState().GetStateParam() );
					}
				}

				// The flag is copied here so that reward processing runs in Update rather than
				// inside the level-load callback.
				if ( Game.GetGameState().GetSearchRewardFlag() ) {
					m_RewardFlag = true;
				}
			}
		}

		/// <summary>
		/// Runs once for each time the flag is raised, using a new RewardRoomManager each time.
		/// </summary>
		void Update()
		{
			if ( m_RewardFlag ) {
				m_RewardFlag = false;
				var rewardRoomManager = new RewardRoomManager();
				rewardRoomManager.ProcessPostRoom();
			}
		}
		#endregion
	}


	#region Messages

	[AddComponentMenu( "Game/GameStateChangedHandler" )]
	public class GameStateChangedHandler : BaseHandler<Action<GameStateParam>>
	{
		/// <summary>
		/// If no action is assigned, the message is ignored.
		/// </summary>
		public void OnGameStateChanged( GameStateParam param )
		{
			if ( action != null ) {
				action( param );
			}
		}
	}

	#endregion
}
