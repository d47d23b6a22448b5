/*
 * Shows a room before it is entered: its records, rank and progress, and either an enter button or
 * a button for opening a locked room. Create instantiates the prefab, and Init hands the data to
 * the nested Controls, which fill the list and wire the buttons. Show registers the panel name,
 * adds a dark backdrop and plays the appear transition. Entering spends the room's required health
 * and loads its scene once the panel has hidden; too little health opens the shop on its foods tab
 * instead. Hide undoes Show when its transition ends and destroys the panel.
 */
using System;
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;
using Veltafen.Data;

namespace Veltafen
{
  [AddComponentMenu("Game/EnterRoom/Enter room panel")]
  [RequireComponent(typeof(UIPanel))]
  public class EnterRoomPanel : Singleton<EnterRoomPanel>, IPanel, IGameObject, IHudPanel<EnterRoomPanel.InitData>
  {
    public const string PANEL_NAME = "ENTER_ROOM_PANEL";

    public Controls controls;

    private InitData initData;

    /// <summary>
    /// The backdrop is created in Show one unit further along z than the panel and destroyed in
    /// Hide's end delegate.
    /// </summary>
    DarkTextureManager dark = new DarkTextureManager();

    /// <summary>
    /// Unregisters the panel name if the object is disabled or destroyed while the name is still
    /// registered, for example without going through Hide.
    /// </summary>
    void OnDisable()
    {
      if(Game.GetWindowState().ExistWindow(PANEL_NAME))
      {
        Game.GetWindowState().RemoveWindow(PANEL_NAME);
      }
    }

    public class InitData
    {
      public int LocationId { get; set; }

      public List<RecordData> Records { get; set; }
    }

    [Serializable]
    public class Controls : BaseViewControls<InitData>
    {
      #region Public Properties

      public UIScrollList recordsList;

      public GameObject recordViewPrefab;

      public EnterRoomRoomInfo roomInfo;

      public EnterClosedRoomButton closedRoomButton;

      public UIButton enterButton;

      public UIButton closeButton;

      public SpriteText healthText;

      public SpriteText roomNameText;

      #endregion

      #region Public Methods

      public override void Init(InitData data, IGameObject parent)
      {
        base.Init(data, parent);

        Location location = Res.GetLocationManager().GetLocation(data.LocationId);

        // Setting up records
        if(data.Records != null)
        {
          // Records keep their list order: the first gets RecordCounter 1, and any row whose user
          // id matches the player's id is marked as the player's.
          for(int i = 0; i < data.Records.Count; i++)
          {
            IUIListObject element = recordsList.CreateItem(recordViewPrefab);

            element.gameObject.GetComponent<RecordViewContainer>().Init(new RecordViewContainer.InitData()
            {
              Data = data.Records[i],
              IsPlayer = data.Records[i].GetUserId() == Game.StorageManager.GetUserManager().GetPlayerId(),
              RecordCounter = i + 1
            });
          }
        }

        roomInfo.Init(location.GetId());

        roomNameText.Text = location.GetName();

        // A locked room is opened for money, an opened one is entered for health
        if(Game.GetPlayerLocationsManager().IsOpened(location.GetId()))
        {
          closedRoomButton.gameObject.SetActiveRecursively(false);

          // The health shown here is the same value OnEnter checks: the room's requirement at the
          // player's current rank there.
          healthText.Text = location.GetReqHealth(Game.GetPlayerLocationsManager().GetLocationRank(location.GetId())).ToString();

          enterButton.SetValueChangedDelegate(OnEnter);
        }
        else
        {
          // A locked room hides the enter button and gives the room id to the closed-room button
          // instead.
          enterButton.gameObject.SetActiveRecursively(false);

          closedRoomButton.Init(location.GetId());
        }

        closeButton.SetValueChangedDelegate(OnClose);
      }

      public override void Reset()
      {
        recordsList.ClearList(true);
        roomInfo.ResetView();
        closedRoomButton.ResetView();
        healthText.Text = string.Empty;
        roomNameText.Text = string.Empty;
      }

      private void OnEnter(IUIObject btn)
      {
        // The room and its requirement are looked up again at click time, so any rank change since
        // Init is taken into account.
        Location location = Res.GetLocationManager().GetLocation(data.LocationId);

        int reqHealth = location.GetReqHealth(Game.GetPlayerLocationsManager().GetLocationRank(location.GetId()));

        // Equal health is enough: 5 health against a requirement of 5 enters the room and leaves
        // 0.
        if(Game.GetPlayerStats().GetHealth() >= reqHealth)
        {
          Game.GetPlayerStats().AddHealth(-reqHealth);

          GamePlay.ComputeRoomRewardData(location);

          // The scene loads inside Hide's end delegate, after the window name and backdrop are
          // removed but before the panel object is destroyed.
          parent.GetGameObject().GetComponent<EnterRoomPanel>().Hide(delegate(object t)
          {
            // The location type event is sent only when an XCODE singleton exists.
            if(Singleton<XCODE>.GetSingleton(false))
            {
              Singleton<XCODE>.GetSingleton(false).SendEnterLocationTypeEvent(location.GetLocationType().ToString());
            }

            ObjectUtils.LoadLevel(location.GetScene());
          });
        }
        else
        {
          Shop.Create(OpenedTabType.Foods);
        }
      }

      private void OnClose(IUIObject btn)
      {
        parent.GetGameObject().GetComponent<EnterRoomPanel>().Hide(null);
      }

      #endregion
    }

    public void Init(InitData initData)
    {
      // Kept for GetInitData. The panel itself goes to Controls as the parent, which is how
      // OnEnter and OnClose reach Hide.
      this.initData = initData;

      controls.Init(initData, this);
    }

    public InitData GetInitData()
    {
      return initData;
    }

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
      });

      if(Singleton<SoundManager>.GetSingleton(false))
      {
        Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
      }

      GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide(Action<object> completeAction)
    {
      GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
      {
        Game.GetWindowState().RemoveWindow(PANEL_NAME);

        dark.Destroy();

        if(completeAction != null)
        {
          completeAction(null);
        }

        Destroy(gameObject);
      });

      if(Singleton<SoundManager>.GetSingleton(false))
      {
        Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
      }

      GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    void OnDestroy()
    {
      controls = null;

      // Destroying the panel also asks PrefabsHolder to unload the prefab that Create
      // instantiated.
      PrefabsHolder.UnloadEnterRoomPanelPrefab();
    }

    public static void Create(InitData data)
    {
      Create(data, null);
    }

    public static void Create(InitData data, Action onShown)
    {
      GameObject obj = (GameObject)Instantiate(PrefabsHolder.GetEnterRoomPanelPrefab(), new Vector3(0, 0, -30), Quaternion.identity);

      if(CrSettings.EnableHDBuild)
      {
        obj.transform.position = new Vector3(0, 120, -30);
      }

      // Init runs before Show, so the buttons are wired before the panel appears.
      obj.GetComponent<EnterRoomPanel>().Init(data);
      obj.GetComponent<EnterRoomPanel>().Show(onShown);
    }

    public GameObject GetGameObject()
    {
      return gameObject;
    }
  }
}
