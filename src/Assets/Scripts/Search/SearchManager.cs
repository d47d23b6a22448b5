/*
 * Runs one search session. Start picks a search group (the tutorial group for steps ms_103 and
 * ms_206, otherwise a random one) and builds a SearchProcessor from its objects. It then activates
 * as many objects as the searchable list has slots and starts a timer shortened by enemies. Each
 * take activates a replacement until all items are found. Success, the timer running out, or the
 * exit button then call EndSearch, which stores the result in the game state and loads the
 * previous level after a delay. Update also lights the tool buttons after every ten seconds with
 * no window open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen
{
    [AddComponentMenu("Search/Search Manager"), RequireComponent(typeof(SearchableActivateHandler), typeof(SearchTimerCompletedHandler))]
    public class SearchManager : Singleton<SearchManager>
	{	
		/// <summary>
		/// Candidate groups; SelectGroup leaves exactly one of them active.
		/// </summary>
		public SearchGroup[] searchGroups;
		
		/// <summary>
		/// The group chosen at Start. OnNextActivate forwards activations to it.
		/// </summary>
		private SearchGroup selectedGroup;
		
		private SearchProcessor searchProcessor;
		
		/// <summary>
		/// Seconds of no open window since tool lights were last shown. ResetToolLightTimer clears
		/// it from outside.
		/// </summary>
		private float toolLightTimer;
		
		/// <summary>
		/// Tracks search items in three lists: waiting, active and found. Items only move forward:
		/// ActivateNext or ActivateTutorialObject moves them from waiting to active, and Take moves
		/// them from active to found.
		/// </summary>
		public class SearchProcessor
		{
			private List<ISearchableInitData> dataToSearch;
			private List<ISearchableInitData> dataActive;
			private List<ISearchableInitData> dataFounded;
			
			private int numberElements;
			
			public SearchProcessor(List<ISearchableInitData> searchableDataList)
			{
				// The given list is kept, not copied, and it empties as items are activated.
				this.dataToSearch = searchableDataList;	
				this.dataFounded = new List<ISearchableInitData>();
				this.dataActive = new List<ISearchableInitData>();
				
				// The total is fixed at construction, so found/total counts stay stable while the
				// lists change.
				this.numberElements = this.dataToSearch.Count;
			}
			
			public void ActivateNext()
			{
				// When nothing is waiting, the call does nothing.
				if (this.dataToSearch.Count > 0)
				{
					// Items leave from the front, so activation order follows the order of the
					// init data list.
					ISearchableInitData data = this.dataToSearch[0];
					this.dataToSearch.RemoveAt(0);
					this.dataActive.Add(data);
					
					MessageSender.SendSearchableActivateMessage(data.GetId());
				}
			}
			
			public void ActivateTutorialObject(int tutorialObjectId)
			{
				// For each tutorial object with the given id, every waiting item with the same
				// element id becomes active. Matches are collected first because the waiting list
				// cannot be modified while it is being enumerated.
				TutorialSearchObject[] tutorialObjects = SceneUtils.FindObjectsOfType<TutorialSearchObject>();
				
				foreach (TutorialSearchObject to in tutorialObjects)
				{
					if (to.GetObjectId() == tutorialObjectId)
					{
						string tutorialObjectElementId = to.GetComponent<SearchableObject>().GetId();
						
						List<ISearchableInitData> data = new List<ISearchableInitData>();
						
						foreach (ISearchableInitData element in this.dataToSearch)
						{
							if (element.GetId() == tutorialObjectElementId)
							{
								data.Add(element);
							}
						}
						
						foreach (ISearchableInitData element in data)
						{
							this.dataToSearch.Remove(element);
							
							this.dataActive.Add(element);
							
							MessageSender.SendSearchableActivateMessage(element.GetId());
						}
					}
				}
			}
			
			public void Take(string elementId)
			{
				// Only the first active item with that id is taken. An id that is not active
				// (already found or not yet activated) is ignored and sends no message.
				int index = -1;
				
				for (int i = 0; i < this.dataActive.Count; i++)
				{
					if (this.dataActive[i].GetId() == elementId)
					{
						index = i;
						
						break;
					}
				}
				
				if (index >= 0)
				{
					ISearchableInitData data = this.dataActive[index];
					
					this.dataActive.RemoveAt(index);					
					this.dataFounded.Add(data);
					
					MessageSender.SendSearchableTakeMessage(data.GetId());
				}
			}
			
			public bool AllFounded()
			{
				// Example: with 5 items, all are found only when waiting is 0, active is 0 and
				// found is 5.
				return (this.dataToSearch.Count == 0) &&
					   (this.dataActive.Count == 0) &&
					   (this.dataFounded.Count == this.numberElements);
			}
			
			public int NumberFounded()
			{
				return this.dataFounded.Count;
			}
			
			public int NumberTotal()
			{
				return this.numberElements;
			}
			
			public ISearchableInitData GetFirstActiveData()
			{
				// Null when nothing is active. GetFirstActiveObject relies on this to return null.
				if (this.dataActive.Count > 0)
				{
					return this.dataActive[0];
				}
				
				return null;
			}
			
			public List<ISearchableInitData> GetActiveDatas(int count)
			{
				List<ISearchableInitData> activeDatas = new List<ISearchableInitData>();
				
				if (this.dataActive != null)
				{					
					// Copies at most count items from the front of the active list. For example,
					// count 3 with 2 active returns 2.
					for (int i = 0; i < Math.Min(this.dataActive.Count, count); i++)
					{
						activeDatas.Add (this.dataActive[i]);
					}
				}
				
				return activeDatas;
			}

			
		}
		
		private SearchGroup SelectGroup()
		{
			// The remainder of the random value picks the index of the one group to keep.
			int groupId = Utils.Random.Next() % this.searchGroups.Length;
			
			for (int i = 0; i < this.searchGroups.Length; i++)
			{
				// Every other group is deactivated recursively, so only the chosen group's objects
				// stay in play.
				if (i != groupId)
				{
					this.searchGroups[i].gameObject.SetActiveRecursively(false);
				}
			}
			
			this.searchGroups[groupId].gameObject.SetActiveRecursively(true);
			
			return this.searchGroups[groupId];
		}
		
		/// <summary>
		/// Second tutorial search (ms_206 on scene 14). It is set up like the normal start but
		/// starts no timer, registers no timer-completed handler and creates no night spot. The
		/// timer text stays at 00:00.
		/// </summary>
		private void InitWhen_ms_206()
		{
			print("init second tutorial search");
			
			TutorialSearchGroup tsg = SceneUtils.FindObjectOfType<TutorialSearchGroup>();
            if (tsg)
			{
				tsg.gameObject.SetActiveRecursively(false);
			}
			
			this.selectedGroup = this.SelectGroup();
			
			ISearchableInitDataAdapter adapter = Res.GetSearchDataManager().GetAdapter();
			
			// Specific for tutorial location - init search elements directly
			
			this.searchProcessor = new SearchProcessor(adapter.GetInitDataList(this.selectedGroup.GetSearchableObjects(Game.GetPlayerLocationsManager().GetLocationRank(SceneManager.GetSingleton(false).GetSceneId()))));
			
			this.GetComponent<SearchableActivateHandler>().RegisterAction((elementId) => OnNextActivate(elementId));
			
			SearchableList.GetSingleton(false).Init();
			
			for (int i = 0; i < Math.Min(SearchableList.GetSingleton(false).slots.Length, this.searchProcessor.NumberTotal()); i++)
			{
				this.searchProcessor.ActivateNext();
			}
			
			SearchTimer.GetSingleton(false).SetDefaultTimerText();
		}
		
		/// <summary>
		/// First tutorial search (ms_103 on scene 9). It uses every object of the tutorial group,
		/// activates nothing itself, starts no timer, then hands control to the manual.
		/// </summary>
		private void InitWhen_ms_103()
		{
			this.selectedGroup = SceneUtils.FindObjectOfType<TutorialSearchGroup>().GetComponent<SearchGroup>();
			
			ISearchableInitDataAdapter adapter = Res.GetSearchDataManager().GetAdapter();
			
			// Specific for tutorial location - init search elements directly
			
			this.searchProcessor = new SearchProcessor(adapter.GetInitDataList(this.selectedGroup.GetAllSearchableObjects()));
			
			this.GetComponent<SearchableActivateHandler>().RegisterAction((elementId) => OnNextActivate(elementId));
			
			SearchableList.GetSingleton(false).Init();
			
			SearchTimer.GetSingleton(false).SetDefaultTimerText();
			
			Game.GetManualManager().start_search_when_ms103();
		}
		
		private void Start()
		{
            // The tutorial cases are checked first and return early. Only the normal path starts
            // the timer and listens for it to complete.
            if (Game.GetManualManager().GetCurrentStep() == "ms_206" && SceneManager.GetSingleton(false).GetSceneId() == 14)
			{
				this.InitWhen_ms_206();
				
				return;
			}
			
			if (Game.GetManualManager().GetCurrentStep() == "ms_103" && SceneManager.GetSingleton(false).GetSceneId() == 9)
			{
				this.InitWhen_ms_103();
				
				return;	
			}
			
			TutorialSearchGroup tsg = SceneUtils.FindObjectOfType<TutorialSearchGroup>();
			
            // Outside its own search, the tutorial group is switched off so its objects cannot be
            // found.
            if (tsg)
			{
				tsg.gameObject.SetActiveRecursively(false);
			}
			
			this.selectedGroup = this.SelectGroup();
			
			ISearchableInitDataAdapter adapter = Res.GetSearchDataManager().GetAdapter();
			
			this.searchProcessor = new SearchProcessor(adapter.GetInitDataList(this.selectedGroup.GetSearchableObjects(Game.GetPlayerLocationsManager().GetLocationRank(SceneManager.GetSingleton(false).GetSceneId()))));
			
			this.GetComponent<SearchableActivateHandler>().RegisterAction((elementId) => OnNextActivate(elementId));
			this.GetComponent<SearchTimerCompletedHandler>().RegisterAction((duration) => OnTimerCompleted(duration));
			
			SearchableList.GetSingleton(false).Init(); 
			
			// Activates up to one item per slot. For example, 6 slots and 10 items activate 6,
			// leaving 4 waiting to replace taken ones.
			for (int i = 0; i < Math.Min(SearchableList.GetSingleton(false).slots.Length, this.searchProcessor.NumberTotal()); i++)
			{
				this.searchProcessor.ActivateNext();
			}
			
			int baseTime = Res.GetGamePlayResourceManager().GetBaseSearchTime();
			
			SearchTimer.GetSingleton(false).StartTimer(this.GetSearchTimeModifiedByEnemy(baseTime));

            // A night spot is created only when quest generation is allowed and the location mode
            // is 1.
            if (Game.GetManualManager().IsQuestsGenerationAllowed())
            {
                int mode = Game.GetPlayerLocationsManager().GetLocationMode(SceneManager.GetSingleton(false).GetSceneId());

                if (mode == 1)
                {
                    NightSpot.Create();
                }
            }
			
		}
		
		/// <summary>
		/// Shortens the base time by the enemy's tag, as a percent per affecting enemy. Example:
		/// base 120, tag 10 and 2 enemies give percent 0.2, gain 24 and a result of 96. The cast
		/// truncates toward zero.
		/// </summary>
		private int GetSearchTimeModifiedByEnemy(int baseTime)
		{
			EnemyData enemy = Res.GetNpcResourceManager().GetEnemy("E0001");
			
			int enemyCount = EnemyManager.GetSingleton(false).GetEnemyCountWhichAffectOnLocation("E0001", SceneManager.GetSingleton(false).GetSceneId());
			
			float percent = enemyCount * enemy.GetTag() / 100.0f;
			
			float gain = baseTime * percent;
			
			return (int)(baseTime - gain);
		}
		
		
		private void OnTimerCompleted(float duration)
		{
			this.EndSearch(SearchResultStatus.fail, 1.0f);
		}
		
		private void OnNextActivate(string elementId)
		{
			this.selectedGroup.ActivateSearchableObject(elementId);
		}
		
		/// <summary>
		/// Records a take, then either ends the search as a success when everything is found or
		/// activates a replacement. In tutorial steps ms_104 and ms_106, the manual is notified
		/// instead and no replacement is activated.
		/// </summary>
		public void Take(string elementId)
		{
			this.searchProcessor.Take(elementId);
			
			if (this.searchProcessor.AllFounded() == false)
			{
				string manualStep = Game.GetManualManager().GetCurrentStep();
				
				if (manualStep == "ms_104")
				{
					Game.GetManualManager().player_take_search_object_when_ms_104();
				}
                else if (manualStep == "ms_106")
                {
                    Game.GetManualManager().player_take_search_object_when_ms_106();
                }
				else
				{
					this.searchProcessor.ActivateNext();
				}
				
			}
			else
			{
				print ("you all found");
				
				this.EndSearch(SearchResultStatus.success, 1.0f);
			}
		}

		/// <summary>
		/// The game state is filled in before the level loads, so the next scene can read the
		/// status, elapsed time, location, collection elements for the location's rank and the
		/// found/total counts. The default delay is 1 second; the exit button passes 0.01.
		/// </summary>
		public void EndSearch(SearchResultStatus status, float delay = 1.0f)
		{
			if (Game.GetGameState() != null)
			{
				Game.GetGameState().SetLastSearchResultStatus(status);
				// GetValue is the elapsed time, not the time remaining.
				Game.GetGameState().SetSearchTime(SearchTimer.GetSingleton(false).GetValue());
				Game.GetGameState().SetSearchRewardFlag();
				Game.GetGameState().SetSearchLocation(SceneManager.GetSingleton(false).GetSceneId());
				Game.GetGameState().SetGeneratedCollectionsElements(
                Game.GetCollectionResourceManager().GetCollectionElementDatasForLocationAvailableOnRank(SceneManager.GetSingleton(false).GetSceneId(), 
                Game.GetPlayerLocationsManager().GetLocationRank(SceneManager.GetSingleton(false).GetSceneId())));
				Game.GetGameState().SetTotalSearchObjects(this.searchProcessor.NumberTotal());
				Game.GetGameState().SetFoundedSearchObjects(this.searchProcessor.NumberFounded());
			}
			
			this.StartCoroutine(this.CorLoadPlan(delay));
		}
		
		public SearchableObject GetFirstActiveObject()
		{
			ISearchableInitData data = this.searchProcessor.GetFirstActiveData();
			
			if (data == null)
			{
				return null;
			}
			
			// Scans every SearchableObject in the scene for the first active item's id. Returns
			// null if nothing is active or no object has that id.
			SearchableObject[] searchableObjects = SceneUtils.FindObjectsOfType<SearchableObject>();
			
			foreach (SearchableObject so in searchableObjects)
			{
				if (so.GetId() == data.GetId())
				{
					return so;
				}
			}
			
			return null;
		}
		
		public List<SearchableObject> GetActiveSearchableObjects(int count)
		{
			List<ISearchableInitData> datas = this.searchProcessor.GetActiveDatas(count);
			
			SearchableObject[] searchableObjects = SceneUtils.FindObjectsOfType<SearchableObject>();
			
			List<SearchableObject> activeSearchableObjects = new List<SearchableObject>();
			
			// For each of up to count active items, collects every scene object with the same id,
			// so the result can be longer than count if ids repeat.
			foreach (ISearchableInitData sid in datas)
			{
				foreach (SearchableObject so in searchableObjects)
				{
					if (so.GetId() == sid.GetId())
					{
						activeSearchableObjects.Add(so);
					}
				}
			}
			
			return activeSearchableObjects;
			
		}
		
		private IEnumerator CorLoadPlan(float delay)
		{
			yield return new WaitForSeconds(delay);
			
			// All windows are removed before the previous level is loaded.
			Game.GetWindowState().RemoveAllWindows();
			
            ObjectUtils.LoadPrevLevel();
		}
		
		public SearchProcessor GetProcessor()
		{
			return this.searchProcessor;
		}
		
		public void ResetToolLightTimer()
		{
			this.toolLightTimer = 0.0f;
		}
		
		/// <summary>
		/// After every 10 seconds with no window open, the magnifier gets its light. The dynamite
		/// gets one too when the inventory holds no tools at all. An open window pauses this timer
		/// rather than resetting it.
		/// </summary>
		private void Update()
		{
			if (Game.GetWindowState().ExistWindows() == false)
			{
				this.toolLightTimer += Time.deltaTime;
				
				if (this.toolLightTimer >= 10.0f)
				{
					this.toolLightTimer = 0.0f;
					
					if (MagnifierToolButton.GetSingleton(false))
					{
						MagnifierToolButton.GetSingleton(false).CreateToolLight();
					}
					
					int count = Game.GetInventoryManager().GetTotalToolsCount();
					
					if (count == 0)
					{
						if (DynamiteToolButton.GetSingleton(false))
						{
							DynamiteToolButton.GetSingleton(false).CreateToolLight();
						}
					}
				}
			}
		}
		
	}
}
