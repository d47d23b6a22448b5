/*
 * Bundles one player's state managers into a single object. The constructor creates each of them
 * once, building the stats manager around the PlayerStats it is given. The getters then hand back
 * those same instances for the object's lifetime. HasCollectionInfo decides, from the kind of
 * collection info the resources report for an id, whether to ask the inventory or the collection
 * manager. Reset clears progress through the global Game and Singleton accessors rather than
 * through this object's fields, then turns the three manual flags off.
 */
using UnityEngine;
using Veltafen.Achievments;
using Veltafen.MS;

namespace Veltafen.PlayerAPI
{
	public class Player {
		PlayerStatsManager statsManager;
		PlayerFriendsManager friendsManager;
		PlayerInventoryManager inventoryManager;
		PlayerCollectionManager collectionManager;
		PlayerLocationsManager locationsManager;
		PlayerStoryCollectionManager storyCollectionManager;

		ActiveBonusManager activeBonusManager;
		ManualManager manualManager;
		GameCountersManager gameCountersManager;
		AchievmentManager achievmentManager;

		MSJournalManager msJournalManager;
		TipsManager tipsManager;
		GameCenterManager gameCenterManager;

		/// <summary>
		/// Only statsManager receives input, the supplied stats; the other managers are built with
		/// no arguments, and nothing here loads saved data.
		/// </summary>
		public Player (PlayerStats stats)
		{
			statsManager = new PlayerStatsManager (stats);
			friendsManager = new PlayerFriendsManager ();
			inventoryManager = new PlayerInventoryManager ();
			collectionManager = new PlayerCollectionManager ();
			locationsManager = new PlayerLocationsManager ();
			storyCollectionManager = new PlayerStoryCollectionManager ();
			inventoryManager = new PlayerInventoryManager();
			activeBonusManager = new ActiveBonusManager ();
			gameCountersManager = new GameCountersManager ();
			achievmentManager = new AchievmentManager();
			msJournalManager = new MSJournalManager();
			tipsManager = new TipsManager();
			gameCenterManager = new GameCenterManager();
			manualManager = new ManualManager ();
		}

		public AchievmentManager GetAchievmentManager() {
			return achievmentManager;
		}
		
		public GameCountersManager GetGameCountersManager() {
			return gameCountersManager;
		}

		public ActiveBonusManager GetActiveBonusManager ()
		{
			return activeBonusManager;
		}

		public PlayerStatsManager GetStatsManager ()
		{
			return statsManager;
		}

		public PlayerFriendsManager GetFriendsManager ()
		{
			return friendsManager;
		}

		public PlayerInventoryManager GetInventoryManager ()
		{
			return inventoryManager;
		}

		public PlayerCollectionManager GetCollectionManager ()
		{
			return collectionManager;
		}

		public PlayerLocationsManager GetLocationsManager ()
		{
			return locationsManager;
		}

		public PlayerStoryCollectionManager GetStoryCollectionManager()
		{
			return storyCollectionManager;
		}

		public MSJournalManager GetMSJournalManager ()
		{
			return msJournalManager;
		}


		public TipsManager GetTipsManager() {
			return tipsManager;
		}

		public GameCenterManager GetGameCenterManager() {
			return gameCenterManager;
		}

		public ManualManager GetManualManager() {
			return manualManager;
		}

		/// <summary>
		/// Answers whether the player owns what the id names by looking up its collection info and
		/// choosing a store by its type. Example: an id whose info is CollectionElement counts as
		/// owned when the collection manager holds a positive count for info.GetId(), not for the
		/// raw id. An id with no info returns false without logging.
		/// </summary>
		public bool HasCollectionInfo(string id) {
			DataResources.ICollectionInfo info = DataResources.ResUtils.GetCollectionInfo(id);

			if (info == null) {
				return false;
			}

			// Both charge kinds are held in the 'other' inventory and are matched by the id passed
			// in, so these branches return before the collection checks run.
			if (info.GetInfoType() == DataResources.CollectionInfoType.ChargeElement) {
				return inventoryManager.GetOtherManager().HasItem(id);

			} else if (info.GetInfoType() == DataResources.CollectionInfoType.ChargeStoryCollectionElement) {
				return inventoryManager.GetOtherManager().HasItem(id);
			}

			// Collections and collection elements are looked up by the id the info reports, while
			// ingredients below use the id passed in.
			if (info.GetInfoType() == DataResources.CollectionInfoType.Collection) {
				return collectionManager.HasCollection(info.GetId());
			} else if (info.GetInfoType() == DataResources.CollectionInfoType.CollectionElement) {
				return collectionManager.HasCollectionElement(info.GetId());
			} else if (info.GetInfoType() == DataResources.CollectionInfoType.ingredient) {
				return inventoryManager.GetIngredientManager().HasItem(id);
			}
			// Reached for any info type not handled above; the miss is logged and treated as not
			// owned.
			Debug.LogError("not founded ICollectionInfo type");
			return false;
		}

		/// <summary>
		/// Wipes progress through game-wide accessors, so it affects whatever instances Game and
		/// the EnemyManager singleton return, which need not be this object's fields.
		/// </summary>
		public void Reset() {
			Debug.Log("Reset");
			Game.GetPlayerCollectionManager().Clear();
			Game.GetInventoryManager().Clear();
			Game.GetPlayerStats().ResetPlayer();
			Game.GetGameState().ResetState();
			Game.GetQuestManager().GetManualQuestHelper().ResetAll();
			Game.GetPlayerLocationsManager().ResetLocations();
			Game.GetPlayerStoryCollectionManager().RemoveAll();
			Game.GetActiveBonusManager().Clear();
			Singleton<EnemyManager>.GetSingleton(false).Clear();
			Game.GetGameCountersManager().ResetCounters();
			Game.GetAchievmentManager().ResetAchievments();
			Game.GetMSJournalManager().Reset();
			Game.GetMSManager().ResetQuests();

			// The manual manager is reset flag by flag: completion, first search and stage 2 are
			// all set back to false.
			Game.GetManualManager().SetManualCompleted(false);
			Game.GetManualManager().SetFirstSearchCompleted(false);
			Game.GetManualManager().SetStage2Completed(false);

		}

	}
}
