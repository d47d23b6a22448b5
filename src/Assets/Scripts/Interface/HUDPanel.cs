/*
 * Runs the persistent game HUD. Stat-change events go through OnPlayerStatsChanged into the
 * HUDPlayerInfo setters, which either write text directly or animate from the old value.
 * Game-state events show or hide the panel, using a panel transition or, on WP8 builds, fixed
 * positions. HUD buttons open windows only while Game.GetWindowState() reports none open. The
 * Wall, Gifts, Help and Collections loads create a WaitOperationObject, register result handlers
 * on it that call OnSuccess or OnFail, and then send the network request.
 */
namespace Veltafen {
    using DataResources;
    using Network;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    [RequireComponent(typeof(GameStateChangedHandler)), RequireComponent(typeof(UIPanel)), AddComponentMenu("HUD/HUD Panel"), RequireComponent(typeof(PlayerStatsChangedHandler))]
    public class HUDPanel : Singleton<HUDPanel>, IPanel {
        /// <summary>
        /// Set in the inspector; receives every stat update routed through Init and
        /// OnPlayerStatsChanged.
        /// </summary>
        public HUDPlayerInfo playerInfo;
        public HUDButtonsInfo buttonsInfo;
        /// <summary>
        /// Filled in Awake from the UIScrollList on the instantiated button-list prefab.
        /// </summary>
        private UIScrollList buttonList;
        /// <summary>
        /// Parent for the button-list prefab created in Awake, which is placed at its local origin.
        /// </summary>
        public GameObject buttonListContainer;
        /// <summary>
        /// Parent for the profile prefab created in Awake, which is placed at its local origin.
        /// </summary>
        public GameObject ProfileContainer;      
        public DarkTextureManager dark = new DarkTextureManager();
        /// <summary>
        /// Cache for Wp8HudPanelPosition; Vector3.zero means the position has not been computed
        /// yet.
        /// </summary>
        private Vector3 wp8HudPanelPosition = Vector3.zero;

        /// <summary>
        /// Binds a HUD button's value-changed delegate to the matching handler. Each of the eleven
        /// HudButtonType values has a case. Any other value leaves the button unbound.
        /// </summary>
        public void OnHudButtonEnabled(HudButtonType bType, UIButton btn) {
            switch (bType) {
                case HudButtonType.inventory:
                    btn.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnInventoryButton));
                    return;

                case HudButtonType.store:
                    btn.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnStoreButton));
                    return;

                case HudButtonType.collections:
                    btn.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnCollectionsButton));
                    return;

                case HudButtonType.famehall:
                    btn.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnStoryCollectionButton));
                    return;

                case HudButtonType.wall:
                    btn.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnWallButton));
                    return;

                case HudButtonType.journal:
                    btn.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnJournalButton));
                    return;

                case HudButtonType.gifts:
                    btn.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnGiftsButton));
                    return;

                case HudButtonType.in_room:
                    btn.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnInRoomButton));
                    return;

                case HudButtonType.achievments:
                    btn.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnAchievmentsButton));
                    return;

                case HudButtonType.more_games:
                    btn.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnMoreGamesButton));
                    return;

                case HudButtonType.alchemy:
                    btn.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnAlchemyButton));
                    return;
            }
        }

        /// <summary>
        /// Fills every readout from one stats object. Gold and silver get true for isInit.
        /// Standalone builds take the name from the saved profile instead of the stats.
        /// </summary>
        public void Init(PlayerAPI.PlayerStatsParam param) {
            this.playerInfo.SetExp(param);
            this.playerInfo.SetGold(param, true);
            this.playerInfo.SetHealth(param);
            this.playerInfo.SetLevel(param);
            if (CrSettings.EnableStandaloneBuild) {
                this.playerInfo.SetName(SaveManager.CurrentProfile.Name);
            }
            else {
                this.playerInfo.SetName(param);
            }
            this.playerInfo.SetSilver(param, true);
        }
        /// <summary>
        /// Runs each time the object is enabled, so the stats handler and button delegates are
        /// registered again on every enable.
        /// </summary>
        private void OnEnable() {

            if (CrSettings.EnableWP8Build) {
                // On WP8 builds, changePositionWp8 runs whenever the client API raises
                // ResultShowMessage.
                MIVIZA.Client_API.ResultShowMessage += changePositionWp8;
            }

            base.GetComponent<PlayerStatsChangedHandler>().RegisterAction(new Action<PlayerAPI.PlayerStatsParam>(this.OnPlayerStatsChanged));
            this.buttonsInfo.helpButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnHelpButton));
            this.buttonsInfo.settingsButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnSettingsButton));
            // Binds the add-gold and add-silver buttons through HUDPlayerInfo.AddButtons.
            this.playerInfo.Init();
        }

        private void OnSettingsButton(IUIObject btn) {
            // Settings opens only when no other window is open. Most button handlers below use the
            // same guard.
            if (!Game.GetWindowState().ExistWindows()) {
                SettingsPanel.Create();
            }
        }

        private void OnRoomWillBeChanged(int current, int target) { }

        /// <summary>
        /// After a scene load, resets the HUD position, except in the scene with id 15 on non-WP8
        /// builds. If the game, network system and player storage are all initialized, it also
        /// requests the player's gifts.
        /// </summary>
        public void OnLevelWasLoaded(int level) {
            if (SceneManager.GetSingleton(false))
            {
                if (SceneManager.GetSingleton(false).sceneId != 15 || CrSettings.EnableWP8Build)
                {
                    refreshHUDPosition();
                }
                if (GameController.GetSingleton(false) && GameController.GetSingleton(false).GameInitialized && NetworkSystem.Instance && Game.StorageManager.PlayerInitialized())
                {
                    NetworkSystem.Instance.GetGifts(Game.StorageManager.GetUserManager().GetPlayerId());
                }
            }
        }

        /// <summary>
        /// Sends each stat change to the matching setter. A level change also refreshes health. The
        /// "all" type reloads everything through Init. Types with no case are ignored.
        /// </summary>
        private void OnPlayerStatsChanged(PlayerAPI.PlayerStatsParam param) {
            switch (param.StatsType) {
                case PlayerAPI.StatsType.exp:
                    this.playerInfo.SetExp(param);
                    break;

                case PlayerAPI.StatsType.gold:
                    this.playerInfo.SetGold(param, false);
                    break;

                case PlayerAPI.StatsType.health:
                    this.playerInfo.SetHealth(param);
                    break;

                case PlayerAPI.StatsType.level:
                    this.playerInfo.SetLevel(param);
                    this.playerInfo.SetHealth(param);
                    break;

                case PlayerAPI.StatsType.max_health:
                    // SetHealth reads the maximum from GamePlay.GetMaxHealth, so a max_health
                    // change only redraws the text.
                    this.playerInfo.SetHealth(param);
                    break;

                case PlayerAPI.StatsType.name:
                    this.playerInfo.SetName(param);
                    break;

                case PlayerAPI.StatsType.silver:
                    this.playerInfo.SetSilver(param, false);
                    break;

                case PlayerAPI.StatsType.all:
                    this.Init(param);
                    break;
            }
        }

        /// <summary>
        /// Works out the WP8 banner position once and caches it. Example: orthographicSize 384 and
        /// a banner height of 80 give -384 + 203 + 80 - 36 = -137.
        /// </summary>
        Vector3 Wp8HudPanelPosition {
            get
            {
                if (wp8HudPanelPosition != Vector3.zero)
                {
                    return wp8HudPanelPosition;
                }
                
                float _y = -Camera.main.orthographicSize + 203 + PathManager.Wp8HeightBanner - 36;
                Debug.Log(_y);
                
                // The z of -10 keeps the cached vector from ever equalling Vector3.zero, so later
                // reads return the cache without reading the camera again.
                wp8HudPanelPosition = new Vector3(0, _y, -10);
                return wp8HudPanelPosition;
            }
        }

        /// <summary>
        /// Moves the HUD to its shown position at y -600, but only while hudVisible is true. A
        /// hidden HUD therefore stays where Hide put it.
        /// </summary>
        public void refreshHUDPosition() {
            if (this.hudVisible) {
                base.gameObject.transform.localPosition = new Vector3(0f, -600f, -10f);
            }
        }


        /// <summary>
        /// Moves the HUD to the banner position only when a banner is shown. A false argument
        /// leaves the position unchanged.
        /// </summary>
        public void changePositionWp8(bool isShowBanner) {
            if(isShowBanner) {
                base.gameObject.transform.localPosition = Wp8HudPanelPosition;
            }
        }

        /// <summary>
        /// Starts true. On non-WP8 builds it changes only when a transition delegate fires, not
        /// when the transition starts.
        /// </summary>
        private bool hudVisible = true;

        /// <summary>
        /// Does nothing when the HUD is already visible. On WP8 it snaps to y -600 right away and
        /// never calls completeAction.
        /// </summary>
        public void Show(Action completeAction = null) {
            if (!hudVisible)
            {
                if (CrSettings.EnableWP8Build)
                {
                    base.gameObject.transform.localPosition = new Vector3(0f, -600f, -10f);
                    hudVisible = true;
                }
                else
                {
                    // The temporary delegate sets hudVisible and calls completeAction once the
                    // transition finishes. Until then hudVisible is still false, so a second Show
                    // call before completion passes the guard again.
                    base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
                    {
                        this.hudVisible = true;
                        if (completeAction != null)
                        {
                            completeAction();
                        }
                    });
                    base.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
                }
            }
        }

        /// <summary>
        /// Mirrors Show. On WP8 it snaps to y -1100 and ignores completeAction. Elsewhere it plays
        /// "Bring In Forward" and marks the HUD hidden when that finishes.
        /// </summary>
        public void Hide(Action<object> completeAction = null) {
            if (hudVisible)
            {
                if (CrSettings.EnableWP8Build)
                {
                    base.gameObject.transform.localPosition = new Vector3(0f, -1100f, -10f);
                    hudVisible = false;
                }
                else
                {
                    base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
                    {
                        this.hudVisible = false;
                        if (completeAction != null)
                        {
                            // Hide's callback takes an object argument, and it is always passed
                            // null here.
                            completeAction(null);
                        }
                    });
                    base.GetComponent<UIPanel>().StartTransition("Bring In Forward");
                }
            }
        }
        /// <summary>
        /// Static, so it outlives scene loads. Only the first HUDPanel to run Awake keeps its
        /// object.
        /// </summary>
        private static bool started = false;
        /// <summary>
        /// The first instance persists across scenes and builds its button list and profile views
        /// from prefabs found through PathManager paths. Any later instance destroys its own
        /// object.
        /// </summary>
        private void Awake()
        {
            if (!started)
            {
                started = true;
                DontDestroyOnLoad(this.gameObject);

                GameObject o = Instantiate(Resources.Load(PathManager.getHudPanelPath())) as GameObject;
                o.transform.parent = buttonListContainer.transform;
                o.transform.localPosition = Vector3.zero;
                buttonList = o.GetComponent<UIScrollList>();

                GameObject p = Instantiate(Resources.Load(PathManager.getProfilePanelPath())) as GameObject;
                p.transform.parent = ProfileContainer.transform;
                p.transform.localPosition = Vector3.zero;
                // The scroll list is also marked DontDestroyOnLoad so that it persists along with
                // the HUD.
                DontDestroyOnLoad(buttonList.gameObject);
                // Show acts only while hudVisible is false, and hudVisible starts true.
                Show();
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
        /// <summary>
        /// Handler registration happens in Start, after Awake, so an instance that destroyed itself
        /// in Awake does not register.
        /// </summary>
        private void Start() {
            base.GetComponent<GameStateChangedHandler>().RegisterAction(new Action<GameStateParam>(this.OnGameStateChanged));
            // Gets RoomWillBeChangedHandler with GetComponent, though it is not among the
            // RequireComponent attributes. OnRoomWillBeChanged has an empty body.
            base.GetComponent<RoomWillBeChangedHandler>().RegisterAction(new Action<int, int>(this.OnRoomWillBeChanged));
        }
       
        /// <summary>
        /// Hides the HUD in search locations and shows it in every other location type. Show and
        /// Hide each return early if the state already matches.
        /// </summary>
        private void OnGameStateChanged(GameStateParam param)
        {
            if (param.LocationType == LocationType.search)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }
        #region // Buttons
        /// <summary>
        /// Chooses the scene to load. If the current scene has a defined location type, it loads
        /// scene 15. Otherwise, if the previous room is defined and is not a search location, it
        /// returns to that room. Otherwise it loads scene 2. Example: an undefined current scene
        /// after a search room goes to scene 2.
        /// </summary>
        private void OnInRoomButton(IUIObject btn) {
            int sceneId = SceneManager.GetSingleton(false).GetSceneId();
            int prevSceneId = Game.GetGameState().GetPrevRoomId();
            LocationType type = Res.GetLocationManager().GetLocationType(sceneId);
            LocationType prevtype = Res.GetLocationManager().GetLocationType(prevSceneId);
            if (type != LocationType.undefined)
            {
                ObjectUtils.LoadLevel(Res.GetLocationManager().GetScene(15));
            }
            else if (prevtype != LocationType.undefined && prevtype != LocationType.search)
            {
                ObjectUtils.LoadLevel(Res.GetLocationManager().GetScene(prevSceneId));
            }
            else
            {
                ObjectUtils.LoadLevel(Res.GetLocationManager().GetScene(2));
            }
        }

        private void OnAchievmentsButton(IUIObject btn) {
            if (!Game.GetWindowState().ExistWindows()) {
                AchievmentParentPanel.Create();
            }
        }

        private void OnAlchemyButton(IUIObject btn) {
            if (!Game.GetWindowState().ExistWindows()) {
                AlchemyPanel.Create();
            }
        }
        private void OnStoryCollectionButton(IUIObject btn) {
            if (!Game.GetWindowState().ExistWindows()) {
                Famehall.Create();
            }
        }

        /// <summary>
        /// Opens the inventory on its Bonuses tab.
        /// </summary>
        private void OnInventoryButton(IUIObject btn) {
            if (!Game.GetWindowState().ExistWindows()) {
                Inventory.Create(OpenedTabType.Bonuses);
            }
        }

        /// <summary>
        /// Tells the manual manager about the click, then picks the shop tab from quest state.
        /// MQ0002 running below stage 20 opens Bonuses with an arrow callback. Otherwise, MQ0008
        /// running removes its HUD arrow, raises the stage to at least 10 and opens Foods. Anything
        /// else opens Tools.
        /// </summary>
        private void OnStoreButton(IUIObject btn) {
            if (!Game.GetWindowState().ExistWindows()) {
                Game.GetManualManager().store_button_clicked_when_MQ00002_stage_0();
                var firstPotQuest = Game.GetQuestManager().GetQuest("MQ0002");
                var magicQuest = Game.GetQuestManager().GetQuest("MQ0008");
                // MQ0002 is checked first, so if both quests are running and MQ0002 is at stage
                // 15, the Bonuses branch wins.
                if (firstPotQuest.IsRunning() && firstPotQuest.GetStage() < 20) {
                    Shop.Create(OpenedTabType.Bonuses, Game.GetManualManager().create_attention_potion_store_bonus_arrow);
                } else if (magicQuest.IsRunning()) {
                    Game.GetManualManager().GetMQ0008Controller().DestroyHudPanelArrow();                    
                    if (magicQuest.GetStage() < 10) {
                        magicQuest.SetStage(10);
                    }
                    Shop.Create(OpenedTabType.Foods);
                } else {
                    Shop.Create(OpenedTabType.Tools);
                }
            }
        }

        /// <summary>
        /// Creates the collections panel and always removes the MQ0006 HUD arrow. Only when MQ0006
        /// is running below stage 10 does it move to stage 10 and show the collections dialog, so a
        /// second click does not repeat the dialog.
        /// </summary>
        private void OnCollectionsButton(IUIObject btn) {
            if (!Game.GetWindowState().ExistWindows()) {

                CollectionPanel.Create();
                Game.GetManualManager().GetMQ0006Controller().DestroyHudCollectionArrow();
                var quest = Game.GetQuestManager().GetQuest("MQ0006");

                if (quest.IsRunning() && quest.GetStage() < 10) {
                    quest.SetStage(10);
                    Game.GetManualManager().GetMQ0006Controller().ShowCollectionsDialog();
                }
            }
        }
        /// <summary>
        /// Reads the collection list right away and captures it in the show delegate. The delegate
        /// goes to WaitOperationObject.Init with fail and timeout callbacks that only log and a
        /// limit of 30f.
        /// </summary>
        private void LoadCollections() {
            if (!Game.GetWindowState().ExistWindows()) {

                GameObject waitOp = (GameObject)Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0f, 0f, -100f), Quaternion.identity);
             

                List<CollectionData> collections =  Game.GetCollectionResourceManager().GetCollections();

                Action show = delegate () {
                    // Checks the window state again, because a window may have opened while the
                    // load was pending.
                    if (!Game.GetWindowState().ExistWindows())
                    {
                        GameObject storyCollections = (GameObject)Instantiate(PrefabsHolder.GetCollectionPanelPrefab(), new Vector3(0f, 120f, -33f), Quaternion.identity);
                        storyCollections.GetComponent<CollectionPanel>().Init(collections);
                        storyCollections.GetComponent<CollectionPanel>().Show(null);
                        Game.GetManualManager().GetMQ0006Controller().DestroyHudCollectionArrow();

                        var quest = Game.GetQuestManager().GetQuest("MQ0006");
                        if (quest.IsRunning() && quest.GetStage() < 10)
                        {
                            quest.SetStage(10);
                            Game.GetManualManager().GetMQ0006Controller().ShowCollectionsDialog();
                        }
                    }
                };

                // When the collections-loaded event arrives, the wait object is marked successful.
                waitOp.AddComponent<CollectionsLoadedHandler>().RegisterAction(delegate ()
                {
                    waitOp.GetComponent<WaitOperationObject>().OnSuccess();

                });

                waitOp.GetComponent<WaitOperationObject>().Init(show, delegate ()
                {
                    Debug.Log("fail operation");
                },
                    delegate ()
                    {
                        Debug.Log("timeout operation");
                    }, 30f);
            }
        }

        /// <summary>
        /// Shows the help panel directly when network features are off or news has already arrived.
        /// Otherwise it creates a wait object, requests news and shows the panel once news arrives
        /// or fails.
        /// </summary>
        private void OnHelpButton(IUIObject btn) {
            if (!Game.GetWindowState().ExistWindows()) {
                if(!GameSettings.EnableNetworkFeature) {
                    GameObject go = (GameObject)Instantiate(PrefabsHolder.GetHelpPanelPrefab(), new Vector3(0f, 120f, -55f), Quaternion.identity);
                    go.GetComponent<Information>().Init();
                    go.GetComponent<Information>().Show();
                } else if(NetworkSystem.Instance.GetNewsManager().NewsReceived()) {
                    GameObject go = (GameObject)Instantiate(PrefabsHolder.GetHelpPanelPrefab(), new Vector3(0f, 120f, -55f), Quaternion.identity);
                    go.GetComponent<Information>().Init();
                    go.GetComponent<Information>().Show();
                }else { 
                    GameObject waitObj = (GameObject)Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0f, 0f, -100f), Quaternion.identity);
                    // Unlike the direct branches, this delegate does not recheck the window state
                    // when it runs.
                    Action showAction = delegate () {
                       
                            GameObject go = (GameObject)Instantiate(PrefabsHolder.GetHelpPanelPrefab(), new Vector3(0f, 120f, -55f), Quaternion.identity);
                            go.GetComponent<Information>().Init();
                            go.GetComponent<Information>().Show();
                    
                    };
                    // Both the success and error handlers show the panel, so help appears even
                    // when the news request fails. Only the wait object's outcome differs.
                    waitObj.AddComponent<NewsReceivedHandler>().RegisterAction(delegate (List<NewsData> lst)
                    {                                
                        showAction();          
                        waitObj.GetComponent<WaitOperationObject>().OnSuccess();
                    }, delegate (int error)
                    {
                        showAction();                        
                        waitObj.GetComponent<WaitOperationObject>().OnFail();
                    });
                    // Init gets null for all three callbacks, because the handlers above already
                    // do the work.
                    waitObj.GetComponent<WaitOperationObject>().Init(null, null, null, 30f);
                    // The request is sent after the handlers are registered, so the reply cannot
                    // arrive before something is listening for it.
                    NetworkSystem.Instance.GetNews();

                }
            }
        }

        private void OnMoreGamesButton(IUIObject btn) {
            print("called more games button");
        }

        /// <summary>
        /// Stops the contour effect on every journal HUD button, even when another window blocks
        /// the journal from opening.
        /// </summary>
        private void OnJournalButton(IUIObject btn) {
            HudButton[] buttons = SceneUtils.FindObjectsOfType<HudButton>();
            foreach (HudButton button in buttons)
            {
                if (button.GetHudButtonType() == HudButtonType.journal)
                {
                    button.GetComponent<DoubleContour>().StopEmit();
                }
            }
            if (!Game.GetWindowState().ExistWindows()) {
                // The journal is created at x 7000. It moves to x 0 five frames after its Show
                // callback fires.
                var panel = (GameObject)Instantiate(PrefabsHolder.GetJournalPanelPrefab(), new Vector3(7000f, 120f, -30f), Quaternion.identity);
                panel.GetComponent<Journal>().Init();
                panel.GetComponent<Journal>().Show(delegate () {

                    GameController.GetSingleton(false).ExecuteAfterFrames(delegate () {
                        panel.transform.position = new Vector3(0f, 120f, -30f);
                    }, 5);
                    
                });
            }
        }

        /// <summary>
        /// On Android with an initialized player, starts the network wall load. Without a player it
        /// shows a connection error. Then, on every platform, it also creates the NetworkPanel on
        /// the Wall tab if no window exists at that point.
        /// </summary>
        public void OnWallButton(IUIObject btn) {
            if (!Game.GetWindowState().ExistWindows())
            {
                if (Application.platform == RuntimePlatform.Android) {
                    if (Game.StorageManager.PlayerInitialized())
                    {
                        LoadWall();
                    }
                    else
                    {
                       ShowInternetConnectionError();
                    }
                }
            }

            if (!Game.GetWindowState().ExistWindows()) {
                NetworkPanel.Create(NetworkPanel.OpenedTab.Wall);
            }
        }

        /// <summary>
        /// Shows a localized connection message with only a close button, which has no action.
        /// </summary>
        public void ShowInternetConnectionError() {
            MessageBoxPanel.Data data = new MessageBoxPanel.Data() {
                Message = Localization.GetText("verify_internet_connection"),
                PositiveButtonTitle = Localization.GetText("btn_close"),
                PositiveButtonAction = null
            };
            MessageBoxPanel.Create(data);
        }

        /// <summary>
        /// Chains two requests. GetRandomUsers is sent first, and its success handler reads the
        /// player's own wall. The wall handler reports success only when the returned wall id
        /// equals the player's id. A wall for another id, or an error from either request, reports
        /// failure.
        /// </summary>
        private void LoadWall() {
            if (!Game.GetWindowState().ExistWindows()) {

                Action show = delegate () {
                    // Checks the window state again, because a window may have opened during the
                    // two network round-trips.
                    if (!Game.GetWindowState().ExistWindows())
                    {
                        GameObject go = (GameObject)Instantiate(PrefabsHolder.GetNetworkPanelPrefab(), new Vector3(0f, 120f, -30f), Quaternion.identity);
                        go.GetComponent<NetworkPanel>().Init(null);
                        go.GetComponent<NetworkPanel>().Show();
                    }
                };

                GameObject waitOp = (GameObject)Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0f, 0f, -100f), Quaternion.identity);
                waitOp.AddComponent<WallReceivedHandler>().RegisterAction(delegate (Wall wall) {

                    if (wall.GetId() == Game.StorageManager.GetUserManager().GetPlayerId()) {
                        waitOp.GetComponent<WaitOperationObject>().OnSuccess();
                    } else {
                        waitOp.GetComponent<WaitOperationObject>().OnFail();
                    }
                }, delegate () {
                    waitOp.GetComponent<WaitOperationObject>().OnFail();
                });

                // The RandomUsersReceivedHandler only triggers the second request, ReadWall. The
                // list it receives is not used here.
                waitOp.AddComponent<RandomUsersReceivedHandler>().RegisterAction(delegate (List<Data.UserData> lst) {
                    NetworkSystem.Instance.ReadWall(Game.StorageManager.GetUserManager().GetPlayerId());
                }, delegate () {

                    waitOp.GetComponent<WaitOperationObject>().OnFail();
                });

                waitOp.GetComponent<WaitOperationObject>().Init(show, delegate () {
                    Debug.Log("fail operation");
                }, delegate () {
                    Debug.Log("timeout operation");
                }, 30f);

                NetworkSystem.Instance.GetRandomUsers();
            }
        }

        /// <summary>
        /// Starts the gifts load, then stops the contour effect on every gifts HUD button. The
        /// contour stops even when LoadGifts exits early.
        /// </summary>
        private void OnGiftsButton(IUIObject btn) {
            LoadGifts();
            HudButton[] buttons = SceneUtils.FindObjectsOfType<HudButton>();
            foreach (HudButton button in buttons)
            {
                if (button.GetHudButtonType() == HudButtonType.gifts)
                {
                    button.GetComponent<DoubleContour>().StopEmit();
                }
            }
        }

        /// <summary>
        /// Needs no open window and an initialized player. Input stays locked from the request
        /// until a reply arrives or the fail or timeout callbacks given to Init run, so every
        /// outcome passed to Init ends by unlocking input.
        /// </summary>
        private void LoadGifts() {
            if (!Game.GetWindowState().ExistWindows() && Game.StorageManager.PlayerInitialized()) {
                Game.GetGameState().SetInputLocked(true);

                GameObject waitObj = (GameObject)Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0f, 0f, -100f), Quaternion.identity);
                waitObj.AddComponent<GiftsReceivedHandler>().RegisterAction(delegate (List<GiftData> lst) {

                   // Unlocks input before creating the panel. If a window opened during the wait,
                   // the gift list is dropped and no panel appears.
                   Game.GetGameState().SetInputLocked(false);
                   if (!Game.GetWindowState().ExistWindows())
                    {
                        GiftPanel.Create(lst);
                    }
                    waitObj.GetComponent<WaitOperationObject>().OnSuccess();

                }, delegate (int code)
                 {
                     Debug.Log("Gifts received error: " + code);
                     waitObj.GetComponent<WaitOperationObject>().OnFail();
                 });

                waitObj.GetComponent<WaitOperationObject>().Init(null, delegate ()
                {
                    Game.GetGameState().SetInputLocked(false);
                }, delegate ()
                {
                    Game.GetGameState().SetInputLocked(false);
                }, 60f);

                NetworkSystem.Instance.GetGifts(Game.StorageManager.GetUserManager().GetPlayerId());
            }
        }
        #endregion

        /// <summary>
        /// Public entry point that passes null as the button. OnCollectionsButton never reads its
        /// argument.
        /// </summary>
        public void CollectionButtonClick() {
            OnCollectionsButton(null);
        }

        /// <summary>
        /// The values have implicit numbers 0 to 10 in declaration order, so inserting or
        /// reordering members changes the numbers of the ones that follow.
        /// </summary>
        public enum HudButtonType {
            inventory,
            store,
            collections,
            famehall,
            journal,
            wall,
            gifts,
            in_room,
            achievments,
            more_games,
            alchemy
        }
    }

    [Serializable]
    public class HUDPlayerInfo {
        public SpriteText playerName;
        public SpriteText playerHealth;
        public SpriteText playerSilver;
        public SpriteText playerGold;
        public SpriteText playerExp;
        public SpriteText playerLevel;
        public UIProgressBar expProgressBar;
        public AddButtons addButtons;

        public void Init() {
            this.addButtons.Init();
        }

        public void SetName(PlayerAPI.PlayerStatsParam param) {
            this.playerName.Text = param.Name;
        }

        public void SetName(string name) {
            this.playerName.Text = name;
        }

        public void SetHealth(PlayerAPI.PlayerStatsParam param) {
            if (param.OldParam == null) {
                // The health and maximum are joined with a literal backslash. The maximum comes
                // from GamePlay.GetMaxHealth, not from param.
                string text = param.Health + @"\" + GamePlay.GetMaxHealth();
                this.playerHealth.Text = text;
            } else {
                playerHealth.GetComponent<NumberText>().SetNumber(param.OldParam.Health, param.Health, GamePlay.GetMaxHealth(), 1f, NumberText.NumberMode.Double);
            }
        }

        /// <summary>
        /// isInit is not read. Plain text or animation is chosen only by whether OldParam is null.
        /// </summary>
        public void SetSilver(PlayerAPI.PlayerStatsParam param, bool isInit) {
            if (param.OldParam == null) {
                playerSilver.Text = param.Silver.ToString();
            } else {
                // Silver and gold animate in Single mode with a third argument of 0. Health and
                // experience use Double mode with a maximum.
                playerSilver.GetComponent<NumberText>().SetNumber(param.OldParam.Silver, param.Silver, 0, 1f, NumberText.NumberMode.Single);
            }
        }

        public void SetGold(PlayerAPI.PlayerStatsParam param, bool isInit) {
            if (param.OldParam == null) {
                playerGold.Text = param.Gold.ToString();
            } else {
                playerGold.GetComponent<NumberText>().SetNumber(param.OldParam.Gold, param.Gold, 0, 1f, NumberText.NumberMode.Single);
            }
        }

        /// <summary>
        /// First display shows total experience against the threshold for the next level. Animated
        /// updates show progress within the current level: the current level's threshold is
        /// subtracted from each value, and the span to the next threshold is the maximum.
        /// </summary>
        public void SetExp(PlayerAPI.PlayerStatsParam param) {
            if (param.OldParam == null) {
                this.playerExp.Text = param.Exp + @"\" + Res.GetGamePlayResourceManager().GetExpForLevel(param.Level + 1);
            } else {
                // A negative old value means the old experience was below this level's threshold,
                // as after a level-up. Example: thresholds of 100 at level 3 and 250 at level 4,
                // old 90, new 130, level 3. The old value gives -10, so the animation runs from 0
                // to 30 out of 150.
                if (param.OldParam.Exp - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level) < 0) {
                    playerExp.GetComponent<NumberText>().SetNumber(0, param.Exp - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level),
                        Res.GetGamePlayResourceManager().GetExpForLevel(param.Level + 1) - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level), 1f, NumberText.NumberMode.Double);
                } else {
                    playerExp.GetComponent<NumberText>().SetNumber(param.OldParam.Exp - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level),
                        param.Exp - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level), Res.GetGamePlayResourceManager().GetExpForLevel(param.Level + 1)
                        - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level), 1f, NumberText.NumberMode.Double);
                }
                // Only the animated branch sets the bar. For the same numbers it is (130 - 100) /
                // (250 - 100) = 0.2.
                this.expProgressBar.Value = (float)(param.Exp - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level)) / (float)(Res.GetGamePlayResourceManager().GetExpForLevel(param.Level + 1) - Res.GetGamePlayResourceManager().GetExpForLevel(param.Level));
            }
        }

        /// <summary>
        /// Only writes the number; the level-up readouts are handled by SetHealth and SetExp.
        /// </summary>
        public void SetLevel(PlayerAPI.PlayerStatsParam param) {
            this.playerLevel.Text = param.Level.ToString();
        }

        #region Nested Types
        [Serializable]
        public class AddButtons {
            public UIButton addGold;
            public UIButton addSilver;

            public void Init() {
                this.addSilver.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnAddSilver));
                this.addGold.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnAddGold));
            }

            private void OnAddGold(IUIObject btn) {
                this.ShowBank(true);
            }

            private void OnAddSilver(IUIObject btn) {
                this.ShowBank(false);
            }

            /// <summary>
            /// Opens the bank only if no window registered as "BANK_PANEL" is open. This guard
            /// checks one named window, not the general ExistWindows check the HUD buttons use.
            /// </summary>
            private void ShowBank(bool isGold) {
                if (!Game.GetWindowState().ExistWindow("BANK_PANEL")) {
                    if (isGold) {
                        Bank.ShowBank();
                    } else {
                        Bank.ShowBank();
                    }
                }
            }
        }
        #endregion
    }

    [Serializable]
    public class HUDButtonsInfo {
        public UIButton helpButton;
        public UIButton settingsButton;
    }
}
