/*
 * Shows one story collection as a Unity panel: its element views, the collection object and a
 * charge button. Create builds the panel from its prefab unless a window named PANEL_NAME is
 * already registered. Init stores the collection id and hands the element list to the nested
 * Controls, which read that id back through the panel component. Charging marks the set collected,
 * plays particles, rebuilds the controls and completes charge quests. Closing runs Hide's dismiss
 * transition and then PlayVideo, which may switch orientation, show the end-of-story message and
 * complete the chapter quest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen
{
    [AddComponentMenu("Game/StoryCollection/Panel")]
    [RequireComponent(typeof(UIPanel))]
    public class StoryCollectionPanel : Singleton<StoryCollectionPanel>, IPanel, IGameObject, IHudPanel<string>
    {
        public const string PANEL_NAME = "STORY_COLLECTION_PANEL";

        [System.Serializable]
        public class Controls : BaseViewControls<System.Collections.Generic.List<Veltafen.DataResources.StoryCollectionElementData>>
        {
            public StoryCollectionElementView[] views;
            public StoryCollectionChargeElementView chargeView;
            public UIButton closeButton;
            public UIButton chargeButton;
            public UIButton closeBigButton;
            public StoryCollectionObjectView collectionView;

            public ParticleSystem fire;
            public ParticleSystem smoke;
            public ParticleSystem sparcles;
            public ParticleSystem sparcles2;
			
			/// <summary>
			/// Set only by OnCharge and cleared by PlayVideo, so the video branch runs at most once
			/// for each charge.
			/// </summary>
			private bool need_to_playVideo = false;

            public override void Init(System.Collections.Generic.List<Veltafen.DataResources.StoryCollectionElementData> data, IGameObject parent)
            {
                base.Init(data, parent);
				
				// Data is indexed by view position, so the list needs at least views.Length
				// entries.
				for (int i = 0; i < views.Length; ++i)
				{
				    if (data[i] != null)
					    views[i].Init(data[i]);
					else
					    Debug.LogError("story collection element data is null ");
				}
				
				// The id comes from the panel found on parent, which StoryCollectionPanel.Init
				// sets before calling this method.
				StoryCollectionData d = Res.GetStoryCollectionManager().GetCollection(parent.GetGameObject().GetComponent<StoryCollectionPanel>().GetStoryCollectionId());
                if (d != null)
					collectionView.Init(d);
				
				closeButton.SetValueChangedDelegate(OnClose);
                closeBigButton.SetValueChangedDelegate(OnClose);
				
                chargeView.Init(d);
                
                // Charging is enabled only when the player's set is full, the charge item is in
                // the inventory and the set is not yet collected.
                if (Game.GetPlayerStoryCollectionManager().IsFullCollection(d.GetId()) &&
                    Game.GetInventoryManager().GetOtherManager().HasItem(d.GetChargeItem().GetId()) &&
                    !Game.GetPlayerStoryCollectionManager().IsCollectedSet(d.GetId()))
                {
                    chargeButton.controlIsEnabled = true;
                    chargeButton.SetValueChangedDelegate(OnCharge);
                }
                else
                {
                    chargeButton.controlIsEnabled = false;
                }

				Debug.Log(Singleton<StoryCollectionPanel>.GetSingleton().GetStoryCollectionId());
				Debug.Log(d.GetChapter());
            }

            public override void Reset()
            {
                for (int i = 0; i < views.Length; ++i)
                {
                    views[i].ResetView();
                }
            }

            private void OnClose(IUIObject btn)
            {                
                // The callback runs after the dismiss transition, once the window is unregistered
                // and before the panel object is destroyed.
                parent.GetGameObject().GetComponent<StoryCollectionPanel>().Hide(delegate(object t)
                {
                    PlayVideo();
                    t = null;
                });
            }

            private void OnCharge(IUIObject btn)
            {
				StoryCollectionData d = Res.GetStoryCollectionManager().GetCollection(parent.GetGameObject().GetComponent<StoryCollectionPanel>().GetStoryCollectionId());

                Game.GetPlayerStoryCollectionManager().Collect(d.GetId());
				
				fire.Play();
				sparcles.Play();
				sparcles2.Play();
				smoke.Play();
				
				// Marks this panel so that PlayVideo, run on close, takes the video branch.
				need_to_playVideo = true;
				
				// Re-running Init with the same data refreshes the views and recomputes the charge
				// button for the new state.
				Init(data, parent);
                
                // Charge quests are completed first, and then any quests that have not started are
                // run.
                Game.GetQuestManager().CompleteQuests(Veltafen.Quests.QuestType.charge_story_collection);
                Game.GetQuestManager().RunNotStartedQuests();
            }
			
			private void PlayVideo()
			{
				StoryCollectionData d = Res.GetStoryCollectionManager().GetCollection(parent.GetGameObject().GetComponent<StoryCollectionPanel>().GetStoryCollectionId());
				
				if (Game.GetPlayerStoryCollectionManager().IsCollectedSet(d.GetId()))
				{
					// The chapter quest id is "CHQ000" plus the chapter, so chapter 3 gives
					// "CHQ0003"; this branch also needs a charge made in this panel.
					if ((Game.GetQuestManager().IsCompleted("CHQ000" + d.GetChapter().ToString()) || Game.GetQuestManager().IsRunning("CHQ000" + d.GetChapter().ToString())) && need_to_playVideo) 
					{
						need_to_playVideo = false;
						Debug.Log("Play " + d.GetId() + ".mp4");
                        
                        Singleton<RotateManager>.GetSingleton().SwitchOrientation();
                        
                        // In chapter 8, the end-of-story message shows when the save key is
                        // missing or stored as 0.
                        if (d.GetChapter() == 8)
                        {
                            if (!SaveManager.HasKey("RESTART_BUTTON_ALLREADY_WAS_USED") ||
                                SaveManager.GetInt("RESTART_BUTTON_ALLREADY_WAS_USED", 0) == 0)
                            {
                                Singleton<StoryCollectionPanel>.GetSingleton().ShowEndOfStoryMessage();
                            }
                        }
					}
				}

				// This runs whether or not a charge happened. A running chapter quest is marked
				// completed, its actions run, and the completion message is sent.
				if (Game.GetPlayerStoryCollectionManager().IsCollectedSet(d.GetId()))
				{
					if (Game.GetQuestManager().IsRunning("CHQ000" + d.GetChapter().ToString()))
					{
								Debug.Log("Trying to complete this story quest");
								Game.GetQuestManager().GetQuest("CHQ000" + d.GetChapter().ToString()).SetStatus(Veltafen.Quests.QuestStatus.completed);
								Game.GetQuestManager().GetQuest("CHQ000" + d.GetChapter().ToString()).GetActionsManager().ExecAll();
                
								MessageSender.SendQuestCompletedMessage(Game.GetQuestManager().GetQuest("CHQ000" + d.GetChapter().ToString()));
					}
				}
			}
            
            /// <summary>
            /// Each view gets a sprite one unit toward the camera, parented to the panel. It moves
            /// from the view to the collection view over 0.6 s and then destroys itself.
            /// </summary>
            private void CreateChargeAnimation()
            {
                foreach (StoryCollectionElementView view in views)
                {
                    GameObject go = ObjectUtils.CreateSpriteWithTexture(view.GetData().GetTexture(), view.transform.position - Vector3.forward);
                    go.transform.parent = parent.GetGameObject().transform;
                    go.AddComponent<TranslateAnimatable>().Animate
                        (view.transform.localPosition - Vector3.forward,
                        collectionView.transform.localPosition - Vector3.forward,
                        0.6f, delegate()
                    {
                        Destroy(go);
                    });
                }
            }
        }

        public Controls controls;

        /// <summary>
        /// Set by Init. The Controls methods read it through GetStoryCollectionId.
        /// </summary>
        private string storyCollectionId;

        public string GetStoryCollectionId()
        {
            return storyCollectionId;
        }

        /// <summary>
        /// The id must be stored before controls.Init, because Controls looks the collection up by
        /// this id.
        /// </summary>
        public void Init(string initData)
        {
			storyCollectionId = initData;
            System.Collections.Generic.List<Veltafen.DataResources.StoryCollectionElementData> l = Veltafen.DataResources.Res.GetStoryCollectionManager().GetCollection(initData).GetElements();
            print("Elements count: " + l.Count);
            controls.Init(l, this);
        }

        /// <summary>
        /// Created in Show one unit behind the panel on z and destroyed in Hide's transition
        /// callback.
        /// </summary>
        private DarkTextureManager dark = new DarkTextureManager();

        public void Show(System.Action completeAction)
        {
            // Registering PANEL_NAME is what makes Create refuse a second panel while this one is
            // open.
            Game.GetQuestManager().RunStoryQuest();
            Game.GetWindowState().AddWindow(PANEL_NAME);
			dark.Create(StandardPositions.GetCenterVectorOnZ(this.transform.position.z + 1f));

            // The temporary delegate fires when the transition finishes, so completeAction runs
            // after the panel has arrived.
            this.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase panel, EZTransition trans)
            {
                if (completeAction != null)
                    completeAction();
            });
            
            // The sound manager is optional here; without it the panel still transitions, just
            // silently.
            if (Singleton<SoundManager>.GetSingleton())
                Singleton<SoundManager>.GetSingleton().PlayPanelAppear();

            this.GetComponent<UIPanel>().StartTransition("Bring In Forward");
        }

        #region End of story message
        public void ShowEndOfStoryMessage()
        {
            // The message is put off through GameController until no window is open, so it appears
            // after this panel has gone.
            Singleton<GameController>.GetSingleton().ExecuteWhenNoWindow(delegate(object t1)
            {
                List<string> texts = new List<string>();
                texts.Add(Localization.GetText("end_of_story_message_panel_text_1"));
                texts.Add(Localization.GetText("end_of_story_message_panel_text_2"));
                texts.Add(Localization.GetText("end_of_story_message_panel_text_3"));
                
                
                EndOfStoryMessagePanel.Data data = new EndOfStoryMessagePanel.Data()
                {
                    SpeecherId = 1,
                    Texts = texts,
                    CloseAction = delegate(object t)
                    {
                        // Settings open only if closing the message left no other window
                        // registered.
                        if (!Game.GetWindowState().ExistWindows())
                            SettingsPanel.Create();
                    }
                };
                
                EndOfStoryMessagePanel.Create(data);
            }, 0.1f);
        }
        #endregion
        
        public GameObject GetGameObject()
        {
            return this.gameObject;
        }

        /// <summary>
        /// In the transition callback the window is unregistered, the dark overlay is removed,
        /// completeAction is called with null, and the panel object is destroyed last.
        /// </summary>
        public void Hide(System.Action<object> completeAction)
        {
            this.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase panel, EZTransition trans)
            {
                Game.GetWindowState().RemoveWindow(PANEL_NAME);

                dark.Destroy();

                if (completeAction != null)
                    completeAction(null);

                Destroy(this.gameObject);
            });
            
            if (Singleton<SoundManager>.GetSingleton())
                Singleton<SoundManager>.GetSingleton().PlayPanelDisappear();

            this.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }

        private IEnumerator CorShowStoryAnimation(string setId)
        {
            // Waits 0.6 s before opening the story animation. On close, the animation completes
            // charge quests and starts quests that have not started.
            yield return new WaitForSeconds(0.6f);
            StoryAnimationPanel.Create(setId,
                                        delegate(object t)
                                        {
                                            Game.GetQuestManager().CompleteQuests(Veltafen.Quests.QuestType.charge_story_collection);
                                            Game.GetQuestManager().RunNotStartedQuests();
                                        });
        }

        public void ShowStoryAnimation(string setId)
        {
            StartCoroutine(CorShowStoryAnimation(setId));
        }

        public static void Create(string collectionId)
        {
            // Checking the window registry keeps a second panel from opening while one is shown.
            if (!Game.GetWindowState().ExistWindow(StoryCollectionPanel.PANEL_NAME))
            {
                // Instantiated at the fixed point (0, 80, -35), then initialised with the
                // collection id and shown with no completion action.
                GameObject go = (GameObject)GameObject.Instantiate(PrefabsHolder.GetStoryCollectionPanelPrefab(),
                                                                    new Vector3(0f, 80f, -35f), Quaternion.identity);

                go.GetComponent<StoryCollectionPanel>().Init(collectionId);
                go.GetComponent<StoryCollectionPanel>().Show(null);
            }
        }
    }
}
