/*
 * Directs the player toward the next step of a quest. ShowTarget switches on the quest type and
 * opens the matching UI: an enter panel for a search location, the shop, the inventory, the
 * collection, story-collection or network panel, or a guide arrow. Most branches do nothing while
 * the game's window state reports an open window. Awake keeps one instance alive across scene
 * loads.
 */
using System;
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Quests;
using UnityEngine;

namespace Veltafen
{
	public class QuestTargetManager : Singleton<QuestTargetManager>
	{
		/// <summary>
		/// Static, so it is shared by all instances: the first Awake keeps its object across scene
		/// loads, and any later instance destroys its own object.
		/// </summary>
		private static bool started;

		void Awake()
		{
			if (!started)
			{
				DontDestroyOnLoad(gameObject);
				started = true;
			}
			else
				Destroy(gameObject);
		}

		/// <summary>
		/// story and manual quests have branches in ShowTarget but return false here.
		/// </summary>
		public bool IsValidQuestType(QuestType qType)
		{
			return qType == QuestType.side_explore_room || qType == QuestType.side_find_collection_element ||
			       qType == QuestType.side_kill_enemy || qType == QuestType.tutorial ||
			       qType == QuestType.charge_collection ||  qType == QuestType.charge_story_collection;
		}
		
		public void ShowTarget(Quest quest)
		{
			// Quest types without a case do nothing.
			switch (quest.GetData().GetQuestType())
			{
				case QuestType.side_explore_room:
					ShowExploreRoomQuest(quest);
					break;
				case QuestType.side_find_collection_element:
					ShowFindCollectionElementQuest(quest);
					break;
				case QuestType.story:
					ShowStoryQuest(quest);
					break;
				case QuestType.tutorial:
					ShowTutorialQuest(quest);
					break;
				case QuestType.charge_collection:
					ShowChargeCollectionQuest(quest);
					break;
				case QuestType.manual:
					ShowManualQuestTarget(quest);
					break;
				case QuestType.charge_story_collection:
					ShowChargeStoryCollectionQuestTarget(quest);
				break;      
			}
		}

		private void ShowChargeStoryCollectionQuestTarget(Quest quest)
		{
			StoryCollectionIsChargedCondition condition = quest.GetCompleteManager().GetConditionOfType(ConditionType.story_collection_is_charged) as StoryCollectionIsChargedCondition;
			if (condition == null)
			{
				Debug.LogError("condtion of type ConditionType.story_collection_is_charged not founded");
				return;
			}
			// The story collection panel opens only when no other window is registered.
			if (!Game.GetWindowState().ExistWindows())
			{
				StoryCollectionPanel.Create(condition.GetCollectionId());
			}
		}
		
		private static System.Action bagItemEffect;
		private static Dictionary<string, int> bonusCounts; 
		/// <summary>
		/// Manual quests are handled by hard-coded id, and the quest stage picks the step. For
		/// example, MQ0002 shows an arrow at stage 0, opens the shop's bonus tab for stages 1–19,
		/// and opens the inventory's bonus tab from stage 20 on.
		/// </summary>
		public void ShowManualQuestTarget(Quest quest)
		{
			if (quest.GetId() == "MQ0002")
			{
				if (quest.GetStage() == 0)
				{
					Game.GetManualManager().show_MQ0002_arrow(null);
				}
				else
				{
					if (quest.GetStage() < 20)
					{
						Shop.Create(OpenedTabType.Bonuses, Game.GetManualManager().create_attention_potion_store_bonus_arrow);
					}
					if (quest.GetStage() >= 20)
					{
						Inventory.Create(OpenedTabType.Bonuses, Game.GetManualManager().create_attention_potion_inventory_bonus_arrow);
					}
				}
			}
			if (quest.GetId() == "MQ0003")
			{   
			   SearchRoomMarker.ShowEnterPanelForLocation(9);
			}
			if (quest.GetId() == "MQ0004")
			{
				if (SceneUtils.IsMap())
				{
					foreach (EnemyPlanIcon obj in SceneUtils.FindObjectsOfType<EnemyPlanIcon>())
					{
						if (obj.GetData().GetId() == "E0001")
						{
							obj.CreateArrow();
							break;
						}
					}
				}
				else if (SceneUtils.IsHallway())
				{
					// When the hallway is not scene 1, scene 1 is loaded and the arrow is queued
					// for after loading. If scene 1 has no name, no load starts, but the callback
					// is still queued.
					if (Singleton<SceneManager>.GetSingleton().GetSceneId() != 1)
					{
						string sceneName = Res.GetLocationManager().GetScene(1);
						if (!string.IsNullOrEmpty(sceneName))
							ObjectUtils.LoadLevel(sceneName);
                     	
						// The enemy can only be found once the new scene has loaded, so the arrow
						// is created in the after-load callback with a 1f argument.
						Singleton<GameController>.GetSingleton().ExecuteAfterLoadingScene(() => {
							EnemyGameObject enemy = SceneUtils.FindObjectOfType<EnemyGameObject>();
							if (enemy != null)
								enemy.CreateArrow();
						}, 1f);
					} else
					{
						EnemyGameObject enemy = SceneUtils.FindObjectOfType<EnemyGameObject>();
						if (enemy != null)
							enemy.CreateArrow();
					}
				}
			}
			if (quest.GetId() == "MQ0005")
			{
				SearchRoomMarker.ShowEnterPanelForLocation(14);
			}
			
			if (quest.GetId() == "MQ0006")
			{
				// Stages below 10 point at the HUD collection button, and later stages open the
				// collection panel directly.
				if (quest.GetStage() < 10)
				{
					Game.GetManualManager().GetMQ0006Controller().CreateHudCollectionArrow();
				}
				else
				{
					CollectionPanel.Create();
				}
			}
			
			if (quest.GetId() == "MQ0007")
			{
				Game.GetManualManager().GetMQ0007Controller().ShowTargetArrow();
			}
			
			if (quest.GetId() == "MQ0008")
			{
				if (quest.GetStage() == 0)
				{
					Game.GetManualManager().GetMQ0008Controller().ShowHudPanelArrow();
				} else
				if (quest.GetStage() == 10)
				{
					Shop.Create(OpenedTabType.Foods, Game.GetManualManager().GetMQ0008Controller().CreateArrowOnFood);
				} else
				if (quest.GetStage() == 20)
				{
					Inventory.Create(OpenedTabType.Foods);
				}
			}

			if (quest.GetId() == "MQ00010")
			{
				NetworkPanel.Create(NetworkPanel.OpenedTab.Players);
			}
			
			if (quest.GetId() == "MQ00012")
			{
				NetworkPanel.Create(NetworkPanel.OpenedTab.Players);
			}
		}
		
		private void ShowExploreRoomQuest(Quest quest)
		{
			ShowQuestWithLastRoomIdCondition(quest);
		}
		
		/// <summary>
		/// First tries the room from a last_search_room_id condition; otherwise opens the first
		/// search location the collection element has location info for.
		/// </summary>
		private void ShowFindCollectionElementQuest(Quest quest)
		{
			if (ShowQuestWithLastRoomIdCondition(quest))
			{
				return;
			}
			string elementId = quest.GetData().GetObjective().GetData().GetElementId();
			CollectionElementData element = Res.GetCollectionDataManager().GetCollectionElementData(elementId);
			if (element != null)
			{
				foreach (Location searchRoomData in Res.GetLocationManager().GetLocationsOfType(LocationType.search))
				{
					if (!element.ExistLocationInfo(searchRoomData.GetId()) || Game.GetWindowState().ExistWindows())
						continue;
					SearchRoomMarker.ShowEnterPanelForLocation(searchRoomData.GetId());
					return;
				}
			}
		}
		
		private void ShowStoryQuest(Quest quest)
		{
			// Picks one opened search location at random: count the opened ones, draw rand from 1
			// to count, and decrement on each opened location until it reaches zero. E.g. with 3
			// opened and rand 2, the second opened location is shown. With none opened, rand is 1
			// and nothing is shown; nothing is shown either if a window is open.
			int count = 0;
			foreach (Location searchRoomData in Res.GetLocationManager().GetLocationsOfType(LocationType.search))
			{
				if (Game.GetPlayerLocationsManager().IsOpened(searchRoomData.GetId()))
					count++;
			}
			int rand = UnityEngine.Random.Range(1, count + 1);
			foreach (Location searchRoomData in Res.GetLocationManager().GetLocationsOfType(LocationType.search))
			{
				if (!Game.GetPlayerLocationsManager().IsOpened(searchRoomData.GetId()))
					continue;
				rand--;
				if (Game.GetWindowState().ExistWindows() || rand != 0)
					continue;
				SearchRoomMarker.ShowEnterPanelForLocation(searchRoomData.GetId());
				return;
			}
		}
		
		private void ShowTutorialQuest(Quest quest)
		{
			if (Game.GetWindowState().ExistWindows()) return;
			
			// Each tutorial id opens a fixed UI; other ids do nothing.
			switch (quest.GetData().GetId())
			{
				case "QT0001":
					Shop.Create(OpenedTabType.Bonuses);
					break;
				case "QT0002":
					Inventory.Create(OpenedTabType.Bonuses);
					break;
				case "QT0003":
					Singleton<HUDPanel>.GetSingleton().OnWallButton(null);
					break;
			}
		}
		
		/// <summary>
		/// Returns true only when an enter panel was shown. It returns false when there is no such
		/// condition, when no search location matches the room id, or when a window is open.
		/// </summary>
		private bool ShowQuestWithLastRoomIdCondition(Quest quest)
		{
			Condition condition1 = quest.GetCompleteManager().GetConditionOfType(ConditionType.last_search_room_id);
			if (condition1 != null)
			{
				int roomId = ((LastSearchRoomIdCondition)condition1).GetRoomId();
				foreach (Location searchRoomData in Res.GetLocationManager().GetLocationsOfType(LocationType.search))
				{
					if (searchRoomData.GetId() != roomId || Game.GetWindowState().ExistWindows()) continue;
					SearchRoomMarker.ShowEnterPanelForLocation(searchRoomData.GetId());
					return true;
				}
			}
			return false;
		}
		
		private void ShowChargeCollectionQuest(Quest quest)
		{
			if (Game.GetWindowState().ExistWindows()) return;
			LastChargedCollectionIsCondition condition = quest.GetCompleteManager().GetConditionOfType(ConditionType.last_charged_collection_is) as LastChargedCollectionIsCondition;
			
			if (condition == null) return;
			CollectionData collectionData = Res.GetCollectionDataManager().GetCollectionData(condition.GetCollectionId());
			if (collectionData == null) return;
				
			// Collection panel is created at a fixed position and filled with every collection,
			// not just the target one.
			GameObject panelObj = ObjectUtils.CreateGameObject(PrefabsHolder.GetCollectionPanelPrefab(), 0f, 120f, -33f);
			
			panelObj.GetComponent<CollectionPanel>().Init(Res.GetCollectionDataManager().GetCollections());
			panelObj.GetComponent<CollectionPanel>().Show(()=>{
				int pageNum = 0;
				List<CollectionData> datas = Res.GetCollectionDataManager().GetCollections();
				for (int i = 0; i < datas.Count; i++)
				{
					if (collectionData.GetId() == datas[i].GetId())
					{
							// Pages hold two collections each, so index 5 opens page 2; a
							// collection that is not found leaves page 0.
							pageNum = i / 2;
						break;
					}
				}
				panelObj.GetComponent<CollectionPanel>().GoToPage(pageNum);
			});
		}
	}
}
