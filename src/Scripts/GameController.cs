/*
 * Keeps a single persistent controller that starts the game once MIVIZA_API reports its assets
 * ready, then stays alive across scene loads to react to game events. Awake keeps the first
 * instance and destroys any later copy. cor_Create waits for asset readiness and calls Create,
 * which registers the collection and stats handlers, initializes Game, preloads panel prefabs and
 * loads the scene of location 15. Coroutines that wait for the Menu location, or for all windows
 * to close, delay first-start naming, tutorial setup, level-up panels and collection dialogs. The
 * public Execute helpers let other code schedule actions on this object's coroutines.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Linq;
using Veltafen.DataResources;
using Veltafen.Quests;
using Veltafen;

namespace Veltafen
{
	[RequireComponent(typeof(PlayerCollectionElementAddedHandler))]

	[AddComponentMenu("Game/Game Controller")]
	public class GameController : Singleton<GameController>
	{
		private static bool updateGameFlag = false;

		/// <summary>
		/// Set at the end of CorHandleTutorial. OnLevelWasLoaded saves on scene changes only once
		/// this is true, and IsTutorialHandled exposes it.
		/// </summary>
		private bool handleTutorialCompleted = false; 

		/// <summary>
		/// Set by Create. Until then OnLevelWasLoaded returns at once.
		/// </summary>
		private bool gameInitialized = false;
		public bool GameInitialized
		{
			get
			{
				return gameInitialized;
			}
		}


		private float statisticTimer = 0.0f;

		/// <summary>
		/// Lets OnLevelWasLoaded skip saving on the first scene load it sees after initialization.
		/// </summary>
		private bool firstTime = true;

		/// <summary>
		/// Static, so the value outlives destroyed duplicates: only the first GameController to
		/// wake runs setup.
		/// </summary>
		private static bool started = false;
		/// <summary>
		/// Any later copy destroys itself, so the original instance, kept by DontDestroyOnLoad,
		/// stays the only one.
		/// </summary>
		private void Awake()
		{
			if (!started)
			{
                Debug.Log(DateTime.Now.ToString());

				started = true;
				DontDestroyOnLoad(gameObject);
				StartCoroutine(cor_Create());
			}
			else
			{
				Destroy(gameObject);
				return;
			}
		}
		

		private void OnDestroy()
		{
		}

        /// <summary>
        /// Waits half a second, then checks every half second until MIVIZA_API reports IsInitAsset,
        /// and only then runs Create.
        /// </summary>
        private IEnumerator cor_Create()
        {
            yield return new WaitForSeconds(0.5f);
            while (!MIVIZA_API.IsInitAsset)
            {
                yield return new WaitForSeconds(0.5f);
            }
            Create();
           
        }

		/// <summary>
		/// Builds a yes/no dialog with Russian text when the system language is Russian and English
		/// text otherwise. Declining calls Create directly. Accepting logs in first and calls
		/// Create from the login callback.
		/// </summary>
		private void StartActions()
		{
            String sTitle, sPositiveButtonTitle, sNegativButtonTitle, sMessage;
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                sTitle = "Войти в Facebook";
                sPositiveButtonTitle = "Войти";
                sNegativButtonTitle = "Нет";
                sMessage = "Хотите войти в Facebook чтобы делиться с друзьями свими достижениями";
            }
            else
            {
                sTitle = "Sign in Facebook";
                sPositiveButtonTitle = "Login";
                sNegativButtonTitle = "No";
                sMessage = "Do you want to log in to Facebook to share with friends svimi achievements";
            }


            var data = new InfoIconDialogYesNo.Data
            {
                NegativeAction = Create,
                PositiveAction = loginFacebook,
                Title = sTitle,
                PositiveButtonTitle = sPositiveButtonTitle,
                NegativeButtonTitle = sNegativButtonTitle,
                Message = sMessage,
                Icon = Resources.Load<Texture2D>("Textures/facebookIcon"),

            };
            InfoIconDialogYesNo.Create(data);
		}

        private void loginFacebook()
        {
            MIVIZA_API.SocialNetworkLogIn(callbackLoginFacebook, MIVIZA.SocialNetwork.SOCIAL_NETWORK_SYSTEM.FACEBOOK);
        }
        /// <summary>
        /// Login completion continues startup the same way the negative button does.
        /// </summary>
        private void callbackLoginFacebook()
        {
            Create();
        }


        /// <summary>
        /// Order matters. Handlers are registered and Game is initialized before the coroutines
        /// that call into Game are started. gameInitialized is set before LoadLevel, so
        /// OnLevelWasLoaded handles the resulting scene.
        /// </summary>
        private void Create()
        {
            // Relies on both handler components being on this object; RequireComponent enforces
            // only the collection handler.
            GetComponent<PlayerCollectionElementAddedHandler>().RegisterAction(OnPlayerCollectionElementAdded);
            GetComponent<PlayerStatsChangedHandler>().RegisterAction(OnPlayerStatsChanged);
           
            DontDestroyOnLoad(gameObject);
            Game.InitGame();
            LoadHeavyPrefabs();
            // The naming dialog is scheduled only when SaveManager reports a first start, and it
            // appears once a Menu location is active.
            if (SaveManager.FirstStart)
            {
                StartCoroutine(CorHandleFirstStart());
            }
            
            StartCoroutine(CorHandleTutorial());
            gameInitialized = true;
            Game.GummingGameVersions();
            
            // Startup ends by loading location 15's scene; the coroutines started above wait for a
            // Menu location before going on.
            LoadLevel(Res.GetLocationManager().GetLocation(15).GetScene());
        }

        /// <summary>
        /// Reinitializes Game and schedules the tutorial check again, without registering handlers
        /// or reloading prefabs.
        /// </summary>
        public void Reload()
        {
            Game.ReloadGame();

            StartCoroutine(CorHandleTutorial());
        }

		private void LoadHeavyPrefabs()
		{
			PrefabsHolder.GetCollectionPanelPrefab();
			PrefabsHolder.GetStorePrefab();
			PrefabsHolder.GetInventoryPrefab();
			PrefabsHolder.GetStoryCollectionPanelPrefab();
			PrefabsHolder.GetFamehallPrefab();
			PrefabsHolder.GetJournalPanelPrefab();
			PrefabsHolder.GetAchievmentPrefab();
			PrefabsHolder.GetEnterRoomPanelPrefab();
			PrefabsHolder.GetExitRoomPanelPrefab();
		}


		/// <summary>
		/// Waits t whole seconds, then loads the same location 15 scene as Create.
		/// </summary>
		IEnumerator Wait(int t)
		{
			yield return new WaitForSeconds(t);
			LoadLevel(Res.GetLocationManager().GetLocation(15).GetScene());


		}

		/// <summary>
		/// Checks every 0.1 s until the current scene's location type is Menu, then opens the name
		/// dialog with the default "Player". Only standalone builds pass createComplete, so in
		/// other builds completing the dialog runs no rename here.
		/// </summary>
		private IEnumerator CorHandleFirstStart()
		{
			while (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) != LocationType.Menu)
			{
				yield return new WaitForSeconds(0.1f);
			}
            if (CrSettings.EnableStandaloneBuild)
            {
                InputNameDialog.Create(new InputData(null, "Player"), this.createComplete, true);
            }
            else
            {
                InputNameDialog.Create(new InputData(null, "Player"), null, true);
            }
		}
		/// <summary>
		/// Completion callback of the name dialog: renames the current profile, sets the player's
		/// stats name and saves storage. completeData must be a CompleteData, or reading name
		/// throws.
		/// </summary>
		public void createComplete(object completeData)
		{
			string name = (completeData as CompleteData).name;
			SaveManager.renameProfile(SaveManager.CurrentProfile.ID, name);
			Game.GetPlayerStats().SetName(name);
			Game.StorageManager.Save();
		}

		/// <summary>
		/// Waits for the Menu location, like CorHandleFirstStart. If the manual is not completed,
		/// it clears both completion flags and restarts from step "ms_100". It marks the tutorial
		/// as handled even when nothing was started.
		/// </summary>
		private IEnumerator CorHandleTutorial()
		{
			while (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) !=LocationType.Menu)
			{
				yield return new WaitForSeconds(0.1f);
			}

			SendRegistrationEvent();
			if (!Game.GetManualManager().IsManualCompleted())
			{
				Game.GetManualManager().SetManualCompleted(false);
                Game.GetManualManager().SetStage2Completed(false);

				Game.GetManualManager().SetCurrentStep("ms_100");
				Game.GetManualManager().StartCurrentStep(null);
			}
	
			handleTutorialCompleted = true;
		}

		/// <summary>
		/// Turns on the four MIVIZA_API actions below on every call. The gold and silver grant
		/// happens once per save, guarded by the PAID_BONUS key, and is skipped in free builds.
		/// </summary>
		public void SetManualCompleted()
		{
            MIVIZA_API.setActiveAction(MIVIZA.ACTION.JB_COMPLEX_SHOW_STATIC, true);
            MIVIZA_API.setActiveAction(MIVIZA.ACTION.JB_COMPLEX_SHOW_INTERSTUTIAL, true);
            MIVIZA_API.setActiveAction(MIVIZA.ACTION.JB_SAMPLE_SHOW_STATIC, true);
            MIVIZA_API.setActiveAction(MIVIZA.ACTION.JB_SAMPLE_SHOW_INTERSTUTIAL, true);
			if (!SaveManager.HasKey("PAID_BONUS") && !CrSettings.EnableFreeBuild)
			{
				// Only the key's presence is checked, so the stored 0 serves as a marker.
				SaveManager.SetInt("PAID_BONUS", 0);
				Game.GetPlayerStats().AddGold(200, false);
				Game.GetPlayerStats().AddSilver(6000, false);
			}
		}

		public bool IsTutorialHandled()
		{
			return handleTutorialCompleted;
		}

		private void SendRegistrationEvent()
		{
		}

		/// <summary>
		/// Unity scene-load callback, ignored until Create has run. The first load afterwards skips
		/// saving; later loads save only after the tutorial check has finished and Game reports it
		/// is initialized.
		/// </summary>
		void OnLevelWasLoaded(int level)
		{
			if (!gameInitialized)
			{
				return;
			}
			
			if (firstTime)
			{
				firstTime = false;
			}
			else if (handleTutorialCompleted && Game.Initialized())
			{
				Game.Save();
			}
            // On Menu scenes the player's locked locations are recalculated.
            if (Singleton<SceneManager>.GetSingleton(false)
                && GameInitialized && Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) == LocationType.Menu)
            {
                Game.GetPlayerLocationsManager().UpdateLockedLocations();
            }


			// The manual manager receives the scene index only when it exists.
			if (Game.GetManualManager() != null)
			{
				Game.GetManualManager().OnLevelWasLoaded(level);
			}
		}

		/// <summary>
		/// Each call starts its own coroutine, so repeated calls run the quest pass more than once.
		/// </summary>
		public void UpdateGame()
		{
			StartCoroutine(CorUpdateGame());
		}

		void Update()
		{
			statisticTimer += Time.deltaTime;
			if (statisticTimer >= 10.0f)
			{
				statisticTimer -= 10.0f;
			}
		}

		/// <summary>
		/// After 0.3 s, it runs GummingGameVersions and tries to complete quests of four types in
		/// this order: story, explore room, find collection element, find object. Then it starts
		/// any quests that have not started.
		/// </summary>
		private IEnumerator CorUpdateGame()
		{
			yield return new WaitForSeconds(0.3f);
			Game.GummingGameVersions();
			Game.GetQuestManager().CompleteQuests(QuestType.story);
			Game.GetQuestManager().CompleteQuests(QuestType.side_explore_room);
			Game.GetQuestManager().CompleteQuests(QuestType.side_find_collection_element);

			Game.GetQuestManager().CompleteQuests(QuestType.find_object);
			Game.GetQuestManager().RunNotStartedQuests();
		}

		/// <summary>
		/// Always shows the added-element panel. Once quest MQ0006 is completed, it also checks
		/// whether this element finished its collection.
		/// </summary>
		private void OnPlayerCollectionElementAdded(string elementId, int count)
		{			
			AddCollectionElementPanel.Create(elementId);
			
			if (Game.GetQuestManager().IsCompleted("MQ0006"))
			{
                StartCoroutine(CorFullCollectionProcess(elementId));
              }
		}

		/// <summary>
		/// Reacts only to level changes. Max health grows by the per-level addition, health is
		/// raised by the gap to the new maximum, and gold is added. The game is saved before the
		/// level-up panel starts waiting for windows to close.
		/// </summary>
		private void OnPlayerStatsChanged(PlayerAPI.PlayerStatsParam param)
		{
			if (param.StatsType == PlayerAPI.StatsType.level)
			{
				Game.GetPlayerStats().AddMaxHeathAddition(Settings.HealthAdditionForLevel);
				// Adding the absolute gap fills health below the maximum exactly; for example, max
				// 120 and health 70 adds 50.
				Game.GetPlayerStats().AddHealth(Math.Abs(GamePlay.GetMaxHealth() - Game.GetPlayerStats().GetHealth()));
				Game.GetPlayerStats().AddGold(Settings.GoldForLevel, true);
				Game.Save();
				// The new-level report is sent only when the StatsManager singleton exists.
				if (Singleton<StatsManager>.GetSingleton(false))
				{
					Singleton<StatsManager>.GetSingleton(false).SendNewLevel();
				}
				StartCoroutine(CorShowLevelUpPanel());
			}
		}

		/// <summary>
		/// Checks once a second and opens the panel only when no window is open at the check. Under
		/// manual step "ms_108" it also notifies the manual manager.
		/// </summary>
		private IEnumerator CorShowLevelUpPanel()
		{
			while (Game.GetWindowState().ExistWindows())
			{
				yield return new WaitForSeconds(1.0f);
			}
			LevelUpPanel.Create();
			if (Game.GetManualManager().GetCurrentStep() == "ms_108")
			{
				Game.GetManualManager().player_get_level_2_when_ms_108();
			}
		}

		/// <summary>
		/// After 1.5 s, it finds the collection that owns elementId and decides whether to show
		/// FullCollectionDialog. Every element with a matching SQ10 quest must have that quest
		/// completed, and the collection's CCQ quest, if any, must be completed. A not-started CCQ
		/// quest is started here instead, which holds back the dialog.
		/// </summary>
		private IEnumerator CorFullCollectionProcess(string elementId)
		{
			yield return new WaitForSeconds(1.5f);

			bool isAllSearchElementQuestsCompleted = true;
			CollectionData cd = Res.GetCollectionDataManager().GetCollectionWhichOwnedElement(elementId);

		
			foreach (CollectionElementData e in cd.GetCollectionElementDatas())
			{
                // The quest id is "SQ10" plus the characters at index 4 and 5 of the element id;
                // for example, "ABCD07" gives "SQ1007". Ids shorter than 6 characters make
                // Substring throw.
                if (Game.GetQuestManager().GetQuest("SQ10" + e.GetId().Substring(4, 2)) != null)
                {
				    if (!Game.GetQuestManager().IsCompleted("SQ10" + e.GetId().Substring(4, 2)))
				    {
					    isAllSearchElementQuestsCompleted = false;
				    }
                }
			}

			// The collection quest id is "CCQ" plus four characters of the collection id starting
			// at index 2; for example, "XY1234" gives "CCQ1234".
			Quest q = Game.GetQuestManager().GetQuest("CCQ" + cd.GetId().Substring(2, 4));
			if (isAllSearchElementQuestsCompleted && q != null && q.GetState().GetStatus() == QuestStatus.not_started)
			{
				if (q.GetStartManager().AllConditionsIsValid())
				{
					q.GetState().SetStatus(QuestStatus.running);
					MessageSender.SendQuestStartedMessage(q);
					q.GetStartActionsManager().ExecAll();
                    Debug.Log(string.Format("QUEST STARTED: {0}  {1}  {2}", q.GetId(), q.GetData().GetName(), q.GetQuestType()));
				}
				// Whether or not the quest could start, a not-started quest means the collection
				// does not count as finished yet.
				isAllSearchElementQuestsCompleted = false;
			}

			if (q != null && q.GetState().GetStatus() != QuestStatus.completed)
			{
				isAllSearchElementQuestsCompleted = false;
			}

            Debug.Log(isAllSearchElementQuestsCompleted);
            // When all elements are owned and the quests allow it, it waits in 0.5 s steps, at
            // least once, until no windows are open.
            if (Game.GetPlayerCollectionManager().HasAllElementsForCollection(cd.GetId()) && isAllSearchElementQuestsCompleted)
			{
				do
				{
					yield return new WaitForSeconds(0.5f);
				} while (Game.GetWindowState().ExistWindows());

				if (!Game.GetWindowState().ExistWindows())
				{
					// Decrementing and then testing for 0 shows the dialog only when the player
					// holds exactly one of the just-added element. A second copy gives 2 - 1 = 1,
					// so no dialog appears.
					int currentElementCount = Game.GetPlayerCollectionManager().GetCollectionElementsCount(elementId);
					currentElementCount--;				
				    if (currentElementCount == 0)
					{					
						FullCollectionDialog.Create(cd);
					}
				}
			}
		}

		public void HandleChargedCollections(List<string> chargedCollections)
		{
			StartCoroutine(CorHandleChargedCollections(chargedCollections));
		}

		/// <summary>
		/// Shows one reward panel per collection id in list order, waiting until no windows are
		/// open before each one. An empty list shows nothing and skips the final dialog.
		/// </summary>
		private IEnumerator CorHandleChargedCollections(List<string> chargedCollections)
		{	
			int count = 0;
			while (count < chargedCollections.Count)
			{
				while (Game.GetWindowState().ExistWindows())
				{
					yield return new WaitForEndOfFrame();
				}
				ChargedCollectionRewardPanel.Create(chargedCollections[count]);
				yield return new WaitForEndOfFrame();
				count++;
			}
			// The MQ0006 final dialog follows only if at least one panel was shown and that quest
			// is running at stage 20.
			if (count > 0 && Game.GetQuestManager().IsRunning("MQ0006") && Game.GetQuestManager().GetQuest("MQ0006").GetStage() == 20)
			{
				while (Game.GetWindowState().ExistWindows())
				{
					yield return new WaitForEndOfFrame();
				}
				Game.GetManualManager().GetMQ0006Controller().ShowFinalDialog();
			}
		}

		public void LoadLevel(string lvl)
		{
            ObjectUtils.LoadLevel(lvl);
		}


		/// <summary>
		/// Runs the action after delay seconds on this persistent object's coroutine; a null action
		/// only waits.
		/// </summary>
		public void Execute(Action action, float delay)
		{
			StartCoroutine(CorExecute(action, delay));
		}

		private IEnumerator CorExecute(Action action, float delay)
		{
			yield return new WaitForSeconds(delay);
			if (action!=null)
			{
				action.Invoke();
			}
		}

        /// <summary>
        /// Waits for numFrames end-of-frame points. With zero or a negative count, the action runs
        /// as soon as the coroutine starts.
        /// </summary>
        private IEnumerator CorExecuteAfterFrames(Action action, int numFrames)
        {
            for (int i = 0; i < numFrames; i++)
            {
                yield return new WaitForEndOfFrame();
            }
            if (action != null)
            {
                action.Invoke();
            }
        }

        public void ExecuteAfterFrames(Action action, int numFrames)
        {
            StartCoroutine(CorExecuteAfterFrames(action, numFrames));
        }

		public void ExecuteWhenNoWindow(Action<object> action, float delay)
		{
			StartCoroutine(CorExecureWhenNoWindows(action, delay));
		}

		/// <summary>
		/// The do-while waits at least one frame after the delay even when no windows are open. The
		/// action always receives null as its argument.
		/// </summary>
		private IEnumerator CorExecureWhenNoWindows(Action<object> action, float delay)
		{
			yield return new WaitForSeconds(delay);
			do
			{
				yield return new WaitForEndOfFrame();
			} while (Game.GetWindowState().ExistWindows());
			if (action != null)
			{
				action.Invoke(null);
			}
		}

		public void ExecuteAfterLoadingScene(Action action, float delay)
		{
			StartCoroutine(CorExecureAfterLoadingScene(action, delay));
		}

		/// <summary>
		/// Works like CorExecureWhenNoWindows, but waits until no LoadLevelPanel object is found.
		/// </summary>
		private IEnumerator CorExecureAfterLoadingScene(Action action, float delay)
		{
			yield return new WaitForSeconds(delay);
			do
			{
				yield return new WaitForEndOfFrame();
			} while (SceneUtils.FindObjectsOfType<LoadLevelPanel>().Length > 0);
			if (action!=null)
			{
				action.Invoke();
			}
		} 

		/// <summary>
		/// Swaps the icon's texture with a flip effect: x and y shrink from 1 to 0.1 over 0.3 s,
		/// the texture is set, then x and y grow back while z stays 1.
		/// </summary>
		public void SetTexture(SpriteBase icon, Texture2D tex)
		{
			StartCoroutine(cor_SetTexture(icon, tex));
		}
		private IEnumerator cor_SetTexture(SpriteBase icon, Texture2D tex)
		{
			// Stopping any running animation and resetting the scale makes each swap start from
			// full size, even if an earlier swap is mid-animation.
			if (icon.GetComponent<Animation>())
			{
				icon.GetComponent<Animation>().Stop();
			}

			icon.transform.localScale = Vector3.one;
						
			if (!icon.GetComponent<Animation>())
			{
				icon.gameObject.AddComponent<Animation>();
			}
			
			// Old "Minimize" and "Maximize" clips are removed so the clips built on this call take
			// their place.
			AnimationClip oldClip = icon.GetComponent<Animation>().GetClip("Minimize");
			if(oldClip)
			{
				icon.GetComponent<Animation>().RemoveClip(oldClip);
			}
			
			AnimationClip oldClip2 = icon.GetComponent<Animation>().GetClip("Maximize");
			if(oldClip2)
			{
				icon.GetComponent<Animation>().RemoveClip(oldClip2);
			}
			AnimationCurve SxCurve = AnimationCurve.EaseInOut (0, 1.0f, 0.3f, 0.1f);
			AnimationCurve SyCurve = AnimationCurve.EaseInOut (0, 1.0f, 0.3f, 0.1f);
			AnimationCurve SzCurve = AnimationCurve.EaseInOut (0, 1.0f, 0.3f, 1.0f);

			AnimationClip clip = new AnimationClip();	
			// The Animation component plays only legacy clips.
			clip.legacy = true;
			clip.SetCurves(typeof(Transform), new string[] { "localScale.x", "localScale.y", "localScale.z" }, new AnimationCurve[] { SxCurve, SyCurve, SzCurve});
			icon.GetComponent<Animation>().AddClip (clip, "Minimize");		
			icon.GetComponent<Animation>().Play ("Minimize");
			
			// The texture changes after the shrink time, when the icon is at its smallest.
			yield return new WaitForSeconds(0.3f);

			icon.SetTex (tex);
			
			SxCurve = AnimationCurve.EaseInOut (0, 0.1f, 0.3f, 1.0f);
			SyCurve = AnimationCurve.EaseInOut (0, 0.1f, 0.3f, 1.0f);
			SzCurve = AnimationCurve.EaseInOut (0, 1.0f, 0.3f, 1.0f);

			clip = new AnimationClip ();
			clip.legacy = true;
			clip.SetCurves (typeof(Transform), new string[] { "localScale.x", "localScale.y", "localScale.z" }, new AnimationCurve[] { SxCurve, SyCurve, SzCurve });
			icon.GetComponent<Animation>().AddClip (clip, "Maximize");

			icon.GetComponent<Animation>().Play ("Maximize");
		}
	}
}
