/*
 * Builds the panel shown after leaving a searched room and runs its life cycle. Create
 * instantiates the prefab. Init hands InitData to Controls, which fills the found-items list, the
 * room, score and reward views, and the time and status texts. Show then runs the entrance
 * transition over a darkening layer. Either close button runs OnClose, which counts the result,
 * passes the data to the RewardRoomManager, advances tutorial steps and calls Hide. When the exit
 * transition ends, Hide clears the window entry and darkening layer, runs the success follow-up
 * from OnClose, and then destroys the panel.
 */
using System;
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;
using Veltafen.Data;
using Veltafen.Quests;

namespace Veltafen
{
  [AddComponentMenu("Game/EnterRoom/Exit room panel")]
  [RequireComponent(typeof(UIPanel))]
  public class ExitRoomPanel : Singleton<ExitRoomPanel>, IPanel, IGameObject, IHudPanel<ExitRoomPanel.InitData>
  {
    /// <summary>
    /// Key under which the open panel is registered in the shared WindowState; Show adds it, and
    /// both Hide and OnDisable remove it.
    /// </summary>
    public const string PANEL_NAME = "EXIT_ROOM_PANEl";

    public Controls controls;
    
    /// <summary>
    /// Set by Init and read by GetRewardManager and GetInitData; it stays null until Init runs.
    /// </summary>
    private InitData initData;

		/// <summary>
		/// Default of 15; as a public field it can be replaced by the value serialized on the
		/// prefab.
		/// </summary>
		public int adShowFrequence = 15;
		public int bannerShowFrequence = 2;

    /// <summary>
    /// Darkening layer created in Show and destroyed in Hide's transition callback.
    /// </summary>
    DarkTextureManager dark = new DarkTextureManager();

    /// <summary>
    /// Covers the panel being disabled without going through Hide; the ExistWindow guard means it
    /// only removes an entry that is still registered.
    /// </summary>
    void OnDisable()
    {

      if(Game.GetWindowState().ExistWindow(PANEL_NAME))
      {
        Game.GetWindowState().RemoveWindow(PANEL_NAME);
      }

    }



    /// <summary>
    /// Everything the panel shows for one finished search. On success all four item lists must be
    /// non-null, since Init reads their Count.
    /// </summary>
    public class InitData
    {
      public List<CollectionElementData> Elements { get; set; }

      public List<ChargeElementData> ChargeElements { get; set; }

      public List<WeaponData> WeaponsElements { get; set; }

      public Location Location { get; set; }

      public List<RecordData> Records { get; set; }

      public float SearchTime { get; set; }

      public SearchResultStatus Status { get; set; }

      public RewardRoomManager Manager { get; set; }

      public int NumberTotal { get; set; }

      public int NumberFounded { get; set; }

      public int CurrentScore { get; set; }

      public List<IngredientData> Ingredients { get; set; }
    }

    [Serializable]
    public class Controls : BaseViewControls<InitData>
    {
      #region Public Properties

      public UIScrollList elementsList;

      public EnterRoomRoomInfo roomInfo;

      public ExitPanelRewardView rewardView;

      public UIButton closeBigButton;

      public UIButton closeSmallButton;

      public SpriteText searchTime;

      public SpriteText statusText;

      public GameObject elementViewPrefab;

      public AllTopInfo allTopInfo;

      public PlayerTopInfo playerTopInfo;

      public PlayerCurrentScoreView playerCurrentScoreView;

			public MarketView marketView;

      public SpriteText roomNameText;

			public GameObject notFindObject;



      #endregion

      #region Public Methods

      public void DisableTutorialControls()
      {
        closeSmallButton.controlIsEnabled = false;
      }

      /// <summary>
      /// base.Init runs first because OnClose later reads the inherited data and parent members.
      /// Both top-info views and the score view are keyed by the location id.
      /// </summary>
      public override void Init(InitData data, IGameObject parent)
      {
        base.Init(data, parent);

				allTopInfo.Init (data.Location.GetId());
				playerTopInfo.Init (data.Location.GetId());
				playerCurrentScoreView.Init (new PlayerCurrentScoreView.Data(){ CurrentScore =  data.CurrentScore, LocationId = data.Location.GetId()});
				marketView.Init ("exitroom_advertisement");

        // Setting up list

        if(data.Status == SearchResultStatus.success)
        {
          // Items are added in a fixed order: collection elements, then charge elements, weapons
          // and ingredients, each as one elementViewPrefab instance showing a texture and a name.
          // On failure the list is emptied instead.
          for(int i = 0; i < data.Elements.Count; i++)
          {
            IUIListObject element = elementsList.CreateItem(elementViewPrefab);

            element.gameObject.GetComponent<ExitPanelElementViewContainer>().Init(new ExitPanelElementViewContainer.Data()
            {
              Icon = data.Elements[i].GetTexture(),
              Name = data.Elements[i].GetName()
            });
          }

          for(int i = 0; i < data.ChargeElements.Count; i++)
          {
            IUIListObject element = elementsList.CreateItem(elementViewPrefab);
            element.gameObject.GetComponent<ExitPanelElementViewContainer>().Init(new ExitPanelElementViewContainer.Data()
            {
              Icon = data.ChargeElements[i].GetTexture(),
              Name = data.ChargeElements[i].GetName()
            });
          }
          
          for(int i = 0; i < data.WeaponsElements.Count; i++)
          {
            IUIListObject element = elementsList.CreateItem(elementViewPrefab);
            element.gameObject.GetComponent<ExitPanelElementViewContainer>().Init(new ExitPanelElementViewContainer.Data()
            {
              Icon = data.WeaponsElements[i].GetTexture(),
              Name = data.WeaponsElements[i].GetName()
            });
          }

          for(int i = 0; i < data.Ingredients.Count; i++)
          {
            IUIListObject element = elementsList.CreateItem(elementViewPrefab);
            element.gameObject.GetComponent<ExitPanelElementViewContainer>().Init(new ExitPanelElementViewContainer.Data()
            {
              Icon = data.Ingredients[i].GetTexture(),
              Name = data.Ingredients[i].GetName()
            });
          }
        }
        else
        {
          elementsList.ClearList(true);
        }
        

        roomInfo.Init(data.Location.GetId());

        if(data.Status == SearchResultStatus.success)
        {
          // A successful search shows the location's reward. A failed one shows the fail state and
          // resets the score view that was filled a few lines above.
          rewardView.Init(data.Location);
        }
        else
        {
          rewardView.InitWithFailStatus();
          playerCurrentScoreView.Reset();
        }


        // Setting up controls
        closeBigButton.SetValueChangedDelegate(OnClose);
        closeSmallButton.SetValueChangedDelegate(OnClose);
        
        // Only the minutes and seconds components are shown: 125.7 s gives 2 and 5, and 3725 s
        // also gives 2 and 5 because its hour part is not used.
        TimeSpan span = TimeSpan.FromSeconds(data.SearchTime);

        searchTime.Text = TextUtils.FormatTime(span.Minutes, span.Seconds);

        if(data.Status == SearchResultStatus.success)
        {
          statusText.Text = Veltafen.DataResources.Localization.GetText("status_success");

          // The not-found marker is shown on failure, and also on a success where all four lists
          // are empty; otherwise it is hidden.
          if(data.Elements.Count == 0 && data.ChargeElements.Count == 0 && data.WeaponsElements.Count == 0 && data.Ingredients.Count == 0)
					{
						notFindObject.gameObject.SetActiveRecursively(true);
					}
					else
					{
						notFindObject.gameObject.SetActiveRecursively(false);
					}
        }
        else
        {
          statusText.Text = Veltafen.DataResources.Localization.GetText("status_fail");
					notFindObject.gameObject.SetActiveRecursively(true);
        }


        roomNameText.Text = data.Location.GetName();
      }

      /// <summary>
      /// Clears the list items and resets the room and reward views; texts, buttons and the
      /// top-info views keep their values.
      /// </summary>
      public override void Reset()
      {
        elementsList.ClearList(true);
        roomInfo.ResetView();
        rewardView.ResetView();
      }

			/// <summary>
			/// Shared by both close buttons. The counter update, the reward hand-off and the
			/// tutorial hooks for steps ms_206 and ms_107 happen at the click. The location, game
			/// and quest follow-up waits for Hide's exit transition.
			/// </summary>
			private void OnClose(IUIObject btn)
			{
				if(data != null)
				{
					// Statuses other than success and fail change no counter.
					switch(data.Status)
					{
					case SearchResultStatus.success:
						Game.GetGameCountersManager().IncreaseCounter("AC_SUCCESS_N_SEARCH", 1);
						break;
					case SearchResultStatus.fail:
						Game.GetGameCountersManager().IncreaseCounter("AC_FAIL_N_SEARCH", 1);
						break;
					}
				}

        if(data.Manager != null)
        {
          data.Manager.GetRoomRewards(data);
        }

        if(Game.GetManualManager().GetCurrentStep() == "ms_206")
        {
          Game.GetManualManager().close_exit_room_panel_button_clicked_when_ms_206();
        }

        if(Game.GetManualManager().GetCurrentStep() == "ms_107")
        {
          Game.GetManualManager().close_exit_search_panel_clicked_when_ms_107();
        }

        // The parent passed to Init is the ExitRoomPanel itself, so Hide runs on this same panel
        // instance.
        parent.GetGameObject().GetComponent<ExitRoomPanel>().Hide(delegate(object t)
                                                                  {
          if(data.Status == SearchResultStatus.success)
          {
            // After a successful search, a new location mode is generated for the searched
            // location and the game controller is updated before the XCODE events and quest
            // checks.
            Game.GetPlayerLocationsManager().GenerateNewLocationMode(data.Location.GetId());
            
            Singleton<GameController>.GetSingleton(false).UpdateGame();

						if(Singleton<XCODE>.GetSingleton(false))
						{
							Singleton<XCODE>.GetSingleton(false).SendRoomSuccessEvent(data.Location.GetId());
							Singleton<XCODE>.GetSingleton(false).SendRoomTime(data.Location.GetId(), data.SearchTime);
						}

            // Each quest hook fires only when its quest is running and accepted and the search was
            // in the location it expects: id 9 for MQ0003, id 14 for MQ0005.
            Quest mq0003 = Game.GetQuestManager().GetQuest("MQ0003");
            if (mq0003.IsRunning())
            {
              if(data.Location.GetId() == 9 && mq0003.GetState().IsAccepted())
              {
                Game.GetManualManager().GetMQ0003Controller().SuccessfullSearchInLocation9();
              }
            }

            Quest mq0005 = Game.GetQuestManager().GetQuest("MQ0005");
            if(mq0005.IsRunning())
            {
              if(data.Location.GetId() == 14 && mq0005.GetState().IsAccepted())
              {
                Game.GetManualManager().GetMQ0005Controller().ShowersSuccessfullyExplored();
              }
            }
          }

        });
      }
      #endregion
    }  
      
    #region Enter Room Panel implementation

    /// <summary>
    /// Must be called after Init; before that, initData is null and this access throws.
    /// </summary>
    public RewardRoomManager GetRewardManager()
    {
      return initData.Manager;
    }
		
    public void Init(InitData initData)
    {
      this.initData = initData;

      controls.Init(initData, this);
    }

    public InitData GetInitData()
    {
      return initData;
    }

    /// <summary>
    /// Registers the window and creates the darkening layer one unit further along z than the
    /// panel, at -29 for a panel at -30. The delegate is added before StartTransition so that it
    /// runs when this transition completes.
    /// </summary>
    public void Show(Action completeAction)
    {
      Game.GetWindowState().AddWindow(PANEL_NAME);

      dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));

      GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
                                                        {
        if(completeAction != null)
        {
          completeAction();
        }

        if(Game.GetManualManager().GetCurrentStep() == "ms_206")
        {
          Game.GetManualManager().exit_room_panel_did_showed_when_ms_206();
        }

        if(Game.GetManualManager().GetCurrentStep() == "ms_107")
        {
          Game.GetManualManager().exit_search_panel_showed_when_ms_107();
        }
				
				// If the stored room-enter count equals adShowFrequence, it is set back to 0;
				// otherwise SetRoomEnterCount is called with no argument. Both branches log the
				// count.
				if( Game.GetPlayerStats().GetRoomEnterCount() == adShowFrequence ) 
				{
					Debug.Log( "ENTER ROOM COUNT : " + Game.GetPlayerStats().GetRoomEnterCount() );
					
					Game.GetPlayerStats().SetRoomEnterCount(0);
				} 
				else 
				{
					Game.GetPlayerStats().SetRoomEnterCount();
					
					Debug.Log( "ENTER ROOM COUNT : " + Game.GetPlayerStats().GetRoomEnterCount() );
				}
				
      });

      if(Singleton<SoundManager>.GetSingleton(false))
      {
        Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
      }

      GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    /// <summary>
    /// completeAction runs inside the exit-transition callback, after the window entry and
    /// darkening layer are removed. It runs before the MemoryManager unload and the panel's
    /// destruction.
    /// </summary>
    public void Hide(Action<object> completeAction)
    {
      GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p , EZTransition t)
                                                        {
        Game.GetWindowState().RemoveWindow(PANEL_NAME);

        dark.Destroy();

        if(completeAction != null)
        {
          completeAction(null);
        }

        Singleton<MemoryManager>.GetSingleton(false).Unload();

        Destroy(gameObject);
      });

      if(Singleton<SoundManager>.GetSingleton(false))
      {
        Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
      }

      GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }


    /// <summary>
    /// Hide destroys the panel, which triggers this. It drops the control references and releases
    /// the panel prefab through PrefabsHolder.
    /// </summary>
    void OnDestroy()
    {
      controls.elementsList = null;
      controls.roomInfo = null;
      controls.rewardView = null;
      controls.closeBigButton = null;
      controls.closeSmallButton = null;
      controls.searchTime = null;
      controls.statusText = null;
      controls.elementViewPrefab = null;
      controls.allTopInfo = null;
      controls.playerTopInfo = null;
      controls.playerCurrentScoreView = null;
			controls.marketView = null;
      controls.roomNameText = null;
			controls.notFindObject = null;
      controls = null;

      PrefabsHolder.UnloadExitRoomPanelPrefab();
    }

    public void DisableTutorialControls()
    {
      controls.DisableTutorialControls();
    }

    #endregion IEnterRoomPanel implementation

    /// <summary>
    /// Instantiates at (0, 0, -30), or at (0, 120, -30) when CrSettings.EnableHDBuild is set. Init
    /// is called before Show so the controls are filled before the entrance transition starts.
    /// </summary>
    public static void Create(InitData data)
    {
      GameObject obj = (GameObject)Instantiate(PrefabsHolder.GetExitRoomPanelPrefab(), new Vector3(0, 0, -30), Quaternion.identity);

      if(CrSettings.EnableHDBuild)
      {
        obj.transform.position = new Vector3(0, 120, -30);
      }

      obj.GetComponent<ExitRoomPanel>().Init(data);
      obj.GetComponent<ExitRoomPanel>().Show(null);
    }

    public GameObject GetGameObject()
    {
      return gameObject;
    }
  }
}
