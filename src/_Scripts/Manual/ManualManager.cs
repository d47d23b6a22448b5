/*
 * Runs a scripted tutorial as a state machine keyed by step id strings ("ms_100" to "ms_208"), and
 * guides the quest MQ0002 through its stages. StartCurrentStep maps the stored id to a private run
 * method. Each run method shows step text, arrows or spots, then waits. The next step starts
 * either from a panel's close callback or from a public snake_case handler that other game code
 * calls. Every transition is SetCurrentStep followed by StartCurrentStep. Only the three
 * completion flags are persisted. The MQ0002 handlers read the quest's stage (0, 10, 20, 30) and
 * move it forward on store and inventory events, placing numbered arrows along the way.
 */
using System;
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Quests;
using UnityEngine;
using UnityEngine.UI;

namespace Veltafen {
  /// <summary>
  /// Implements both save interfaces. GetSaveable builds the snapshot, GetSaveKey gives the slot
  /// name, and Save and Load go through SaveManager with this instance.
  /// </summary>
  public class ManualManager : ISaveableObject, ISaveable<ManualManager.SaveData> {
    /// <summary>
    /// The controllers are created together with the manager, and the getters return these same
    /// instances, so callers share their state. Inside this class only the MQ0006, MQ0007 and
    /// MQ0008 controllers are used, all from OnLevelWasLoaded.
    /// </summary>
    private MQ0003Controller mq0003Controller = new MQ0003Controller ();
    private MQ0004Controller mq0004Controller = new MQ0004Controller ();
    private MQ0005Controller mq0005Controller = new MQ0005Controller ();
    private MQ0006Controller mq0006Controller = new MQ0006Controller ();
    private MQ0007Controller mq0007Controller = new MQ0007Controller ();
    private MQ0008Controller mq0008Controller = new MQ0008Controller ();
    private MQ00010Controller mq00010Controller = new MQ00010Controller ();
    private MQ00012Controller mq00012Controller = new MQ00012Controller ();

    /// <summary>
    /// Only these three flags are saved. currentStep and magnifierClicked exist only in memory, so
    /// after a reload currentStep is null and StartCurrentStep falls back to "ms_100".
    /// </summary>
    private bool manualCompleted;
    private bool stage2Completed;
    private bool firstSearchCompleted;
    /// <summary>
    /// Compared by exact string match in StartCurrentStep. An id that no case matches is stored but
    /// starts nothing.
    /// </summary>
    private string currentStep;
    /// <summary>
    /// Set by click_on_magnifier_tool_button_when_ms_106, which run_ms107 also calls. Nothing in
    /// this class sets it back to false.
    /// </summary>
    private bool magnifierClicked;

    public ManualManager() {
    }
    
    public bool IsManualCompleted() {
      return manualCompleted;
    }
    
    public bool IsStage2Completed() {
      return stage2Completed;
    }
    
    public bool IsFirstSearchCompleted() {
      return firstSearchCompleted;
    }
    
    public void SetManualCompleted(bool completed) {
      manualCompleted = completed;
    }
    
    public void SetStage2Completed(bool completed) {
      stage2Completed = completed;
    }
    
    public void SetFirstSearchCompleted(bool completed) {
      firstSearchCompleted = completed;
    }
    
    public void SetCurrentStep(string step) {
      currentStep = step;
    }
    
    public string GetCurrentStep() {
      return currentStep;
    }

    public MQ0003Controller GetMQ0003Controller() {
      return mq0003Controller;
    }
    
    public MQ0004Controller GetMQ0004Controller() {
      return mq0004Controller;
    }
    
    public MQ0005Controller GetMQ0005Controller() {
      return mq0005Controller;
    }
    
    public MQ0006Controller GetMQ0006Controller() {
      return mq0006Controller;
    }
    
    public MQ0007Controller GetMQ0007Controller() {
      return mq0007Controller;
    }
    
    public MQ0008Controller GetMQ0008Controller() {
      return mq0008Controller;
    }
    
    public MQ00010Controller GetMQ00010Controller() {
      return mq00010Controller;
    }
    
    public MQ00012Controller GetMQ00012Controller() {
      return mq00012Controller;
    }

    /// <summary>
    /// Completes the tutorial quests directly through the quest manager, not through the manual
    /// quest helper the steps use. It then sets all three flags, so IsQuestsGenerationAllowed
    /// becomes true. currentStep is left unchanged.
    /// </summary>
    public void SkipManual() {
      Debug.Log("Skip Tutorial");
      Game.GetQuestManager().GetQuest("MQ0001").MarkCompleted();
      Game.GetQuestManager().GetQuest("MQ0002").MarkCompleted();
      Game.GetQuestManager().GetQuest("MQ0003").MarkCompleted();
      Game.GetQuestManager().GetQuest("MQ0004").MarkCompleted();
      Game.GetQuestManager().GetQuest("MQ0005").MarkCompleted();
      Game.GetQuestManager().GetQuest("MQ0006").MarkCompleted();
      Game.GetQuestManager().GetQuest("MQ0007").MarkCompleted();
      Game.GetQuestManager().GetQuest("MQ0008").MarkCompleted();
      Game.GetQuestManager().GetQuest("MQ00010").MarkCompleted();
      Game.GetQuestManager().GetQuest("MQ00012").MarkCompleted();
      SetManualCompleted(true);
      SetStage2Completed(true);
      SetFirstSearchCompleted(true);
      // Spot 1 comes from run_ms100 and run_ms108, and spot 3 from click_on_accept_quest_button.
      // Removing both clears any overlay left over from a skip in mid-tutorial. Input is then
      // unlocked, undoing the locks from ms_100, ms_108 and ms_204.
      Spot.RemoveSpot(1);
      Spot.RemoveSpot(3);
      Game.GetGameState().SetInputLocked(false);
      GameController.GetSingleton().UpdateGame();
      GameController.GetSingleton().SetManualCompleted();
    }

    /// <summary>
    /// Needs both flags; firstSearchCompleted plays no part. For example, after
    /// player_get_level_2_when_ms_108 only firstSearchCompleted is true, so this stays false until
    /// the ms_208 panel closes.
    /// </summary>
    public bool IsQuestsGenerationAllowed() {
      return manualCompleted && stage2Completed;
    }
    
    /// <summary>
    /// Copies the three flags only. The current step and the magnifier flag are not part of the
    /// snapshot.
    /// </summary>
    public ManualManager.SaveData GetSaveable() {
      return new ManualManager.SaveData {
        ManualCompleted = manualCompleted,
        Stage2Completed = stage2Completed,
        FirstSearchCompleted = firstSearchCompleted
      };
    }
    
    public void Save() {
      SaveManager.Save(this);
    }
    
    /// <summary>
    /// Tries three sources in order: the stored SaveData, then the separate int key
    /// "MANUAL_COMPLETED", then all false. The last branch also clears any flags set in memory
    /// before Load ran.
    /// </summary>
    public void Load() {
      ManualManager.SaveData data = SaveManager.Load<ManualManager.SaveData>(this);
      if (data != null) {
        manualCompleted = data.ManualCompleted;
        stage2Completed = data.Stage2Completed;
        firstSearchCompleted = data.FirstSearchCompleted;
      } else if (SaveManager.GetInt("MANUAL_COMPLETED") == 1) {
        manualCompleted = true;
        stage2Completed = true;
        firstSearchCompleted = true;
      } else {
        manualCompleted = false;
        stage2Completed = false;
        firstSearchCompleted = false;
      }
    }
    
    public string GetSaveKey() {
      return "MANUAL_MANAGER";
    }

    /// <summary>
    /// Returns at once when no SceneManager singleton exists. The map branch resumes MQ0002 from
    /// its saved stage, draws the MQ0006 HUD arrow, and may start MQ0008 when health is low.
    /// mq0007Controller.HandleLevelLoad runs for every scene that passes the first check, map or
    /// not.
    /// </summary>
    public void OnLevelWasLoaded(int lvl) {
      if (SceneManager.GetSingleton() == null) { return; }
      
      if (SceneUtils.IsMap()) {
        Quest mq0002 = Game.GetQuestManager().GetQuest("MQ0002");
        // Both a running quest and an accepted state are required. Stages 10 and 20 match neither
        // branch, so nothing is shown for them here.
        if (mq0002.IsRunning() && mq0002.GetState().IsAccepted()) {
          if (Game.GetQuestManager().GetQuest("MQ0002").GetState().GetStage() == 0) {
            // Stage 0 means the store has not been opened yet, so the HUD arrow pointing at the
            // quest is drawn again after each map load.
            show_MQ0002_arrow(null);
          } else if (Game.GetQuestManager().GetQuest("MQ0002").GetState().GetStage() == 30) {
            // bonus_used queues this same end dialog when it moves MQ0002 to stage 30. Because
            // that stage is saved first, this branch shows the dialog again on map load for as
            // long as MQ0002 stays at stage 30.
            GameController.GetSingleton().ExecuteWhenNoWindow(
              delegate(object t) {
                List<string> texts = new List<string> {Localization.GetText("MQ0002_end_dialog")};
                LearningPanel.Data data = new LearningPanel.Data {
                  SpeecherId = 1,
                  Texts = texts,
                  CloseAction = delegate(object t1) {
                    // Uses the mq0002 local captured by the closure. It completes MQ0002 before
                    // starting MQ0003, the same order bonus_used uses.
                    Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually(mq0002.GetId());
                    Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0003");
                  }
                };
                LearningPanel.Create(data);
              }
              , 0.1f);
          }
        }

        mq0006Controller.CreateHudCollectionArrow();

        // Threshold is 40% of max health: with a max of 100, any health below 40 qualifies. MQ0008
        // starts only after MQ0006 is completed and while MQ0008 is still not_complete. Once
        // MQ0008's status leaves not_complete, this branch no longer runs it again.
        if (Game.GetPlayerStats().GetHealth() < 0.4f * GamePlay.GetMaxHealth()) {
          Quest mq0008 = Game.GetQuestManager().GetQuest("MQ0008");
          Quest mq0006 = Game.GetQuestManager().GetQuest("MQ0006");
          if (mq0006.GetState().GetStatus() == QuestStatus.completed && mq0008.GetState().GetStatus() == QuestStatus.not_complete) {
            Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0008");
            mq0008Controller.ShowIntro();
          }
        }
     }
     mq0007Controller.HandleLevelLoad();
   }

    /// <summary>
    /// The data argument is used only by ms_203 and ms_205, which cast it to their panel data
    /// types. Any other object type there throws InvalidCastException, while null passes the cast.
    /// Every other step ignores the argument.
    /// </summary>
    public void StartCurrentStep(object data) {
      // Process existing step
      if (string.IsNullOrEmpty(currentStep)) { currentStep = "ms_100"; }
      switch (currentStep) {
        case "ms_100": run_ms100(); break;
        case "ms_101": run_ms101(); break;
        case "ms_102": run_ms102(); break;
        case "ms_103": run_ms103(); break;
        case "ms_104": run_ms104(); break;
        case "ms_105": run_ms105(); break;
        case "ms_106": run_ms106(); break;
        case "ms_107": run_ms107(); break;
        case "ms_108": run_ms108(); break;
        case "ms_200": run_ms200(); break;
        case "ms_201": run_ms201(); break;
        case "ms_202": run_ms202(); break;
        case "ms_203": run_ms203((StartQuestPanel.Data)data); break;
        case "ms_204": run_ms204(); break;
        case "ms_205": run_ms205((EnterRoomPanel.InitData)data); break;
        case "ms_206": run_ms206(); break;
        case "ms_207": run_ms207(); break;
        case "ms_208": run_ms208(); break;
      }
    }

    /// <summary>
    /// True from ms_103 through ms_107, the steps after click_on_location9_when_ms_102 has loaded
    /// location 9 and before the exit panel closes. ms_102 and ms_108 are excluded.
    /// </summary>
    public bool IsFirstSearch() {
      string step = GetCurrentStep();
      return step == "ms_103" || step == "ms_104" || step == "ms_105" || step == "ms_106" || step == "ms_107";
    }
    
    /// <summary>
    /// Only ms_206, the step after the "Open for" click and before the room exit panel is closed.
    /// </summary>
    public bool IsSecondSearch() {
      string step = GetCurrentStep();
      return step == "ms_206";
    }

    /// <summary>
    /// Resets the game, opens location 9, grants the starting gold, silver, tools and food, then
    /// shows the first text. Closing it starts ms_101 and only afterwards creates spot 1 and locks
    /// input. Those two steps run after StartCurrentStep("ms_101") has returned.
    /// </summary>
    private void run_ms100() {
      // Reset Location Progress
      Game.ResetGame();

      Game.GetPlayerLocationsManager().Open(9);

      // Reward
      Game.GetPlayerStats().AddGold(100, false);
      Game.GetPlayerStats().AddSilver(2000, false);
      Game.GetInventoryManager().GetToolManager().AddItem("T001", 15);
      Game.GetInventoryManager().GetToolManager().AddItem("T002", 3);
      Game.GetInventoryManager().GetToolManager().AddItem("T003", 1);
      Game.GetInventoryManager().GetFoodManager().AddItem("F0002", 5);
      Game.GetInventoryManager().GetFoodManager().AddItem("F0001", 10);

      // The step record supplies the panel text. Its comment is only written to the log, here and
      // in every other run method.
      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_100");
      Debug.Log(step.GetComment());

      // Sets the mode of locations 9 and 14 to 0. Location 14 is later reset again in run_ms204.
      Game.GetPlayerLocationsManager().SetLocationMode(9, 0);
      Game.GetPlayerLocationsManager().SetLocationMode(14, 0);

      // Spot Data
      float spotZOffset = -89;
      Vector2 spotPosition = new Vector2(-495, 320);

      List<string> texts = new List<string>() { step.GetText() };
      Action<object> closeAction = (t1) => {
        SetCurrentStep("ms_101");
        StartCurrentStep(null);
        Spot.CreateSpot(1, spotZOffset, spotPosition, true , new Vector2(351, 237));
        Game.GetGameState().SetInputLocked(true);
      };

      LearningPanel.Data learningPanelData = new LearningPanel.Data {
        Texts = texts, 
        CloseAction = closeAction, 
        SpeecherId = 1
      };

      LearningPanel.Create(learningPanelData);
    }
    /// <summary>
    /// The panel is built inside an action handed to GameController.Execute with 1.0f rather than
    /// created directly. The step record is fetched now, and the closure uses it later. Closing the
    /// panel moves on to ms_102.
    /// </summary>
    private void run_ms101() {
      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_101");
      Debug.Log(step.GetComment());
      Action run = () => {
        List<string> texts = new List<string>() { step.GetText() };
        Action<object> closeAction = (t1) => {
          SetCurrentStep("ms_102");
          StartCurrentStep(null);
        };

        LearningPanel.Data learningPanelData = new LearningPanel.Data {
          Texts = texts, 
          CloseAction = closeAction, 
          SpeecherId = 1
        };

        LearningPanel.Create(learningPanelData);
      };
      GameController.GetSingleton().Execute(run, 1.0f);
    }
    /// <summary>
    /// Shows no panel and changes no step. The tutorial waits here until
    /// click_on_location9_when_ms_102 is called.
    /// </summary>
    private void run_ms102() {
      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_102");
      Debug.Log(step.GetComment());

      Vector3 arrowPosition = new Vector3(-500, 500, -90);
      ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
        NeedDestroy = false,
        ArrowId = 1,
        Type = ManualArrow.ArrowType.Tap,
        MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown
      };

      // Arrow id 1 is used again by run_ms202 and show_MQ0002_arrow, and run_ms203 and
      // show_MQ0002_arrow destroy it by that id.
      ManualArrow.Create(manualArrowData, arrowPosition);
    }

    /// <summary>
    /// Computes room reward data for location 9 and reports the search location type when an XCODE
    /// singleton exists. It then loads the location's scene and unlocks input, which ms_100's close
    /// action had locked.
    /// </summary>
    public void click_on_location9_when_ms_102() {
      GamePlay.ComputeRoomRewardData(Res.GetLocationManager().GetLocation(9));

      XCODE xcode = XCODE.GetSingleton();
      if (xcode != null) {
        xcode.SendEnterLocationTypeEvent(LocationType.search.ToString());
      }

      Location location = Res.GetLocationManager().GetLocation(9);
      ObjectUtils.LoadLevel(location.GetScene());
      
      Game.GetGameState().SetInputLocked(false);
      // Sets ms_103 without starting it. run_ms103 reaches the SearchManager singleton, so the
      // step is started later through start_search_when_ms103.
      SetCurrentStep("ms_103");
    }
    
    /// <summary>
    /// Starts whatever step is current. Called at any step other than ms_103, it runs that step
    /// again.
    /// </summary>
    public void start_search_when_ms103() {
      StartCurrentStep(null);
    }

    /// <summary>
    /// Activates tutorial object 0 before the text appears. Closing the panel moves on to ms_104.
    /// </summary>
    private void run_ms103() {
      SearchManager.GetSingleton().GetProcessor().ActivateTutorialObject(0);
      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_103");
      Debug.Log(step.GetComment());

      List<string> texts = new List<string> {step.GetText()};
      Action<object> closeAction = t => {
        SetCurrentStep("ms_104");
        StartCurrentStep(null);
      };
      LearningPanel.Data learningPanelData = new LearningPanel.Data {Texts = texts, SpeecherId = 1, CloseAction = closeAction};
      LearningPanel.Create(learningPanelData);
    }
    
    /// <summary>
    /// Places two arrows and does not change the step. click_on_search_object_when_ms_104 removes
    /// both arrows and activates object 1. player_take_search_object_when_ms_104 then moves on to
    /// ms_105.
    /// </summary>
    private void run_ms104() {
      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_104");
      Debug.Log(step.GetComment());

      Vector3 telescopeArrowPosition = new Vector3(-790, -445, -90);
      Vector3 searchObjectArrowPosition = new Vector3(-850, -30, -90);

      // telescope
      ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
        ArrowId = 4,
        NeedDestroy = false,
        Type = ManualArrow.ArrowType.Look,
        MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown
      };

      ManualArrow.Create(manualArrowData, telescopeArrowPosition);

      // search object
      ManualArrow.ManualArrowData searchArrowData = new ManualArrow.ManualArrowData {
        ArrowId = 44, 
        NeedDestroy = false, 
        Type = ManualArrow.ArrowType.Tap, 
        MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown
      };

      // Only the search object arrow is moved onto the "Pinch" layer. NameToLayer returns -1 when
      // the project defines no layer with that name.
      ManualArrow.Create(searchArrowData, searchObjectArrowPosition).layer = LayerMask.NameToLayer("Pinch");
    }
    
    public void click_on_search_object_when_ms_104() {
      // These ids match the telescope arrow (4) and search object arrow (44) from run_ms104. Id 4
      // is used again for the "Open for" arrow in ms_205.
      ManualArrow.DestroyArrow(4);
      ManualArrow.DestroyArrow(44);

      SearchManager.GetSingleton().GetProcessor().ActivateTutorialObject(1);
    }
    
    /// <summary>
    /// The pickup callback for the ms_104 phase. It starts ms_105 directly.
    /// </summary>
    public void player_take_search_object_when_ms_104() {
      SetCurrentStep("ms_105");
      StartCurrentStep(null);
    }

    /// <summary>
    /// Text only. Closing it moves on to ms_106.
    /// </summary>
    private void run_ms105() {
      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_105");
      Debug.Log(step.GetComment());
      List<string> texts = new List<string> {step.GetText()};
      Action<object> closeAction = (t1) => { 
        SetCurrentStep("ms_106");
        StartCurrentStep(null);
      };

      LearningPanel.Data learningPanelData = new LearningPanel.Data {
        Texts = texts, 
        CloseAction = closeAction, 
        SpeecherId = 1
      };
      
      LearningPanel.Create(learningPanelData);
    }
    
    /// <summary>
    /// Places a magnifier arrow (6, on the "Pinch" layer) and a tool button arrow (66) without
    /// changing the step. player_take_search_object_when_ms_106 moves on to ms_107.
    /// </summary>
    private void run_ms106() {
      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_106");
      Debug.Log(step.GetComment());
      Vector3 magnifyerArrowPosition = new Vector3(-475, 300, -90);
      Vector3 buttonArrowPosition = new Vector3(640, -520, -90);

      // magnifier
      ManualArrow.ManualArrowData magnifierArrowData = new ManualArrow.ManualArrowData {
        ArrowId = 6,
        NeedDestroy = false,
        Type = ManualArrow.ArrowType.Look,
        MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown
      };
      ManualArrow.Create(magnifierArrowData, magnifyerArrowPosition).layer = LayerMask.NameToLayer("Pinch");

      // use magnifier button
      ManualArrow.ManualArrowData buttonArrowData = new ManualArrow.ManualArrowData {
        ArrowId = 66,
        NeedDestroy = false,
        Type = ManualArrow.ArrowType.Tap,
        MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown
      };
      ManualArrow.Create(buttonArrowData, buttonArrowPosition);
    }
    
    /// <summary>
    /// Clears both ms_106 arrows and records the click. run_ms107 also calls this, so reaching
    /// ms_107 without a click still removes the arrows and sets the flag.
    /// </summary>
    public void click_on_magnifier_tool_button_when_ms_106() {
      ManualArrow.DestroyArrow(6);
      ManualArrow.DestroyArrow(66);
      magnifierClicked = true;
    }
    
    public bool IsMagnifierClicked() {
      return magnifierClicked;
    }
    
    /// <summary>
    /// Called on pickup during ms_106. It starts ms_107 whether or not the magnifier was clicked.
    /// </summary>
    public void player_take_search_object_when_ms_106() {
      SetCurrentStep("ms_107");
      StartCurrentStep(null);
    }

    /// <summary>
    /// Activates tutorial objects 2 and 3. The close action is empty, so closing the panel does not
    /// advance the step. The exit panel handlers below drive ms_107 forward.
    /// </summary>
    private void run_ms107() {
      click_on_magnifier_tool_button_when_ms_106();
      SearchManager.GetSingleton().GetProcessor().ActivateTutorialObject(2);
      SearchManager.GetSingleton().GetProcessor().ActivateTutorialObject(3);

      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_107");
      Debug.Log(step.GetComment());

      List<string> texts = new List<string> {step.GetText()};
      Action<object> closeAction = delegate(object t1) {

      };
      LearningPanel.Data learningPanelData = new LearningPanel.Data {
        SpeecherId = 1, Texts = texts, 
        CloseAction = closeAction
      };
      
      LearningPanel.Create(learningPanelData);
    }
    
    /// <summary>
    /// Arrow 7 and rect collider 7 share one id so close_exit_search_panel_clicked_when_ms_107 can
    /// remove both. The HD build uses its own coordinates for each. Arrow id 7 is used again after
    /// the MQ0001 reward window appears.
    /// </summary>
    public void exit_search_panel_showed_when_ms_107() {
      Vector3 exitSearchArrowPosition = new Vector3(381, -500, -90);

      if (CrSettings.EnableHDBuild) {
        exitSearchArrowPosition = new Vector3(285.8f, -224, -90);
      }

      ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
        ArrowId = 7, 
        NeedDestroy = false, 
        MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown, 
        Type = ManualArrow.ArrowType.Tap
      };
      
      ManualArrow.Create(manualArrowData, exitSearchArrowPosition);
      
      var collider = new RectColliderObject.RectColliderObjectData {
        Id = 7,
        Center = new Vector2(381, -648),
        Size = new Vector2(280, 100),
        ZOffset = -90f
      };
       
      if (CrSettings.EnableHDBuild) {
        collider = new RectColliderObject.RectColliderObjectData {
          Id = 7,
          Center = new Vector2(284.5f, -418.5f),
          Size = new Vector2(280, 100),
          ZOffset = -90f
        };
      }    
      
      RectColliderObject.Create(collider);
    }
    
    /// <summary>
    /// Removes the arrow and collider placed when the exit panel appeared, then starts ms_108.
    /// </summary>
    public void close_exit_search_panel_clicked_when_ms_107() {
      ManualArrow.DestroyArrow(7);
      RectColliderObject.DestroyRectColliderObject(7);
      
      SetCurrentStep("ms_108");
      StartCurrentStep(null);
    }
    
    /// <summary>
    /// Closing the panel creates spot 1 at z -29 and locks input, but does not change the step.
    /// player_get_level_2_when_ms_108 moves on, and run_ms203 later removes the spot.
    /// </summary>
    private void run_ms108() {
      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_108");
      Debug.Log(step.GetComment());

      List<string> texts = new List<string> {step.GetText()};
      Action<object> closeAction = delegate(object t1) {
        // Spot Data
        float spotZOffset = -29;
        Vector2 spotPosition = new Vector2(-850.0f, 670.0f);

        Spot.CreateSpot(1, spotZOffset, spotPosition, true, new Vector2(900, 560));
        Game.GetGameState().SetInputLocked(true);
      };
      LearningPanel.Data learningPanelData = new LearningPanel.Data {
        SpeecherId = 1, Texts = texts, 
        CloseAction = closeAction
      };
      LearningPanel.Create(learningPanelData);
    }
    
    /// <summary>
    /// The flag is set only after StartCurrentStep returns, so it is still false while run_ms200
    /// runs.
    /// </summary>
    public void player_get_level_2_when_ms_108() {
      SetCurrentStep("ms_200");
      StartCurrentStep(null);
      firstSearchCompleted = true;
    }
    
    /// <summary>
    /// The step record is fetched inside the deferred action, not before it, unlike most steps. The
    /// panel is queued through ExecuteWhenNoWindow with 0.5f, and closing it moves on to ms_201.
    /// </summary>
    private void run_ms200() {
      Action<object> delay = delegate {
        ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_200");
        Debug.Log(step.GetComment());

        List<string> texts = new List<string> {step.GetText()};
        Action<object> closeAction = t1 => {
          SetCurrentStep("ms_201");
          StartCurrentStep(null);
        };
        LearningPanel.Data learningPanelData = new LearningPanel.Data {Texts = texts, CloseAction = closeAction, SpeecherId = 1};
        LearningPanel.Create(learningPanelData);
      };
      GameController.GetSingleton().ExecuteWhenNoWindow(delay, 0.5f);

    }
    
    /// <summary>
    /// Starts quest MQ0001 through the manual quest helper and shows no panel. It then passes a
    /// step change to GameController.Execute with 0.5f, which leads to ms_202.
    /// </summary>
    private void run_ms201() {
      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_201");
      Debug.Log(step.GetComment());
      Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0001");

      Action startDelay = delegate {
        SetCurrentStep("ms_202");
        StartCurrentStep(null);
      };
      GameController.GetSingleton().Execute(startDelay, 0.5f);
    }
    
    /// <summary>
    /// Arrow 1 here moves DownToUp, unlike the other tutorial arrows. The step waits for
    /// click_on_MQ0001_quest_icon.
    /// </summary>
    private void run_ms202() {
      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_202");
      Debug.Log(step.GetComment());

      Vector3 arrowPosition = new Vector3(-850, 445, -90);

      ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
        ArrowId = 1,
        MoveDirection = ManualArrow.ManualArrowMoveDirection.DownToUp,
        NeedDestroy = false,
        Type = ManualArrow.ArrowType.Tap
      };
      
      ManualArrow.Create(manualArrowData, arrowPosition);
    }
    
    /// <summary>
    /// Passes the quest panel data through StartCurrentStep, the only way it reaches run_ms203.
    /// </summary>
    public void click_on_MQ0001_quest_icon(StartQuestPanel.Data data) {
      SetCurrentStep("ms_203");
      StartCurrentStep(data);
    }

    /// <summary>
    /// Unlocks input and removes arrow 1 and spot 1, which was left by ms_108's close action. It
    /// then shows speaker 2's text.
    /// </summary>
    private void run_ms203(StartQuestPanel.Data data) {
      Game.GetGameState().SetInputLocked(false);
      ManualArrow.DestroyArrow(1);
      Spot.RemoveSpot(1);

      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_203");
      Debug.Log(step.GetComment());

      List<string> texts = new List<string> {step.GetText()};

      // A parameterless Action, wrapped below in an anonymous delegate that fits the object-taking
      // CloseAction. Closing the text opens the quest panel with the caller's data. That panel's
      // callback places arrow 2 on the accept button.
      Action closeAction = delegate {
        StartQuestPanel.Create(data, delegate {
          // ..show arrow to "accept button"
          Vector3 arrowPosition = new Vector3(0, -100, -90);
          ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
            NeedDestroy = false,
            MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
            ArrowId = 2,
            Type = ManualArrow.ArrowType.Tap
          };
          ManualArrow.Create(manualArrowData, arrowPosition);
        });
      };

      LearningPanel.Data learningPanelData = new LearningPanel.Data {
        Texts = texts,
        CloseAction = delegate { closeAction(); },
        SpeecherId = 2
      };
      LearningPanel.Create(learningPanelData);
    }
    
    /// <summary>
    /// Creates spot 3 before ms_204 starts. run_ms205 or SkipManual removes it.
    /// </summary>
    public void click_on_accept_quest_button() {
      // spot on "Showers"

      float spotZOffset = -89;
      Spot.CreateSpot(3, spotZOffset, new Vector2(35, 440), true, new Vector2(900, 560));
      SetCurrentStep("ms_204");
      StartCurrentStep(null);
    }
    
    /// <summary>
    /// Locks input, resets location 14, removes the accept arrow 2, and places arrow 3. It then
    /// waits for click_on_showers_room_when_ms_204.
    /// </summary>
    private void run_ms204() {
      Game.GetGameState().SetInputLocked(true);
      Game.GetPlayerLocationsManager().ResetLocation(14);
      ManualArrow.DestroyArrow(2);
      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_204");
      Debug.Log(step.GetComment());

      Vector3 arrowPosition = new Vector3(35, 540, -90);

      float spotZOffset = -89;

      ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
        NeedDestroy = false,
        ArrowId = 3,
        MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
        Type = ManualArrow.ArrowType.Tap
      };

      ManualArrow.Create(manualArrowData, arrowPosition);
    }
    
    /// <summary>
    /// Passes the room panel data through StartCurrentStep to run_ms205.
    /// </summary>
    public void click_on_showers_room_when_ms_204(EnterRoomPanel.InitData data) {
      SetCurrentStep("ms_205");
      StartCurrentStep(data);
    }

    /// <summary>
    /// Unlocks input and removes arrow 3 and spot 3. The text panel is created only when
    /// EnterRoomPanel.Create invokes its callback. Closing the text places arrow 4 and rect
    /// collider 4, both with id 4, using HD coordinates when that build is enabled.
    /// </summary>
    private void run_ms205(EnterRoomPanel.InitData roomData) {
      Game.GetGameState().SetInputLocked(false);
      ManualArrow.DestroyArrow(3);
      Spot.RemoveSpot(3);

      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_205");
      Debug.Log(step.GetComment());

      List<string> texts = new List<string> {step.GetText()};
      Action<object> closeAction = delegate {
        // arrow for "Open for" button
        Vector3 arrowPosition = new Vector3(-400, -200, -90);

        if (CrSettings.EnableHDBuild) {
          arrowPosition = new Vector3(-320, 10, -90);
        }

        ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
          NeedDestroy = false,
          ArrowId = 4,
          MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
          Type = ManualArrow.ArrowType.Tap
        };
        ManualArrow.Create(manualArrowData, arrowPosition);

        var collider = new RectColliderObject.RectColliderObjectData {
          Center = new Vector2(-437, -368.4f),
          Size = new Vector2(470, 80),
          Id = 4, ZOffset = -90
        };

        if (CrSettings.EnableHDBuild) {
          collider = new RectColliderObject.RectColliderObjectData {
            Center = new Vector2(-312, -184.4f),
            Size = new Vector2(436.6f, 86.6f),
            Id = 4,
            ZOffset = -90
          };
        }

        RectColliderObject.Create(collider);
      };
      
      LearningPanel.Data learningPanelData = new LearningPanel.Data {
        Texts = texts,
        CloseAction = closeAction,
        SpeecherId = 2
      };
      
      EnterRoomPanel.Create(roomData, delegate {
        LearningPanel.Create(learningPanelData);
      });

    }
    
    /// <summary>
    /// Starts ms_206, which clears the arrow and collider placed by ms_205's close action.
    /// </summary>
    public void click_on_open_for_button_on_set_ms_205() {
      SetCurrentStep("ms_206");
      StartCurrentStep(null);
    }

    /// <summary>
    /// No panel. The step waits for exit_room_panel_did_showed_when_ms_206, and IsSecondSearch
    /// reports true for as long as it lasts.
    /// </summary>
    private void run_ms206() {
      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_206");
      Debug.Log(step.GetComment());

      ManualArrow.DestroyArrow(4);
      RectColliderObject.DestroyRectColliderObject(4);
    }
    
    /// <summary>
    /// Uses the same coordinates as exit_search_panel_showed_when_ms_107, but with id 6 for both
    /// the arrow and the collider.
    /// </summary>
    public void exit_room_panel_did_showed_when_ms_206() {
      Vector3 exitRoomArrowPosition = new Vector3(381, -500, -90);

      if (CrSettings.EnableHDBuild) {
        exitRoomArrowPosition = new Vector3(285.8f, -224f, -90);
      }
      ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
        ArrowId = 6,
        NeedDestroy = false,
        MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
        Type = ManualArrow.ArrowType.Tap
      };
      
      ManualArrow.Create(manualArrowData, exitRoomArrowPosition);
      
      var collider = new RectColliderObject.RectColliderObjectData {
        Id = 6,
        Center = new Vector2(381, -648),
        Size = new Vector2(280, 100),
        ZOffset = -90f
      };
      
      if (CrSettings.EnableHDBuild) {
        collider = new RectColliderObject.RectColliderObjectData {
          Id = 6,
          Center = new Vector2(284.5f, -418.5f),
          Size = new Vector2(280, 100),
          ZOffset = -90f
        };
      }
      
      RectColliderObject.Create(collider);
    }
    
    /// <summary>
    /// Removes the id 6 arrow and collider, then starts ms_207.
    /// </summary>
    public void close_exit_room_panel_button_clicked_when_ms_206() {
      ManualArrow.DestroyArrow(6);
      RectColliderObject.DestroyRectColliderObject(6);
      
      SetCurrentStep("ms_207");
      StartCurrentStep(null);
    }

    /// <summary>
    /// Closing the panel completes MQ0001 but does not change the step. The reward window handlers,
    /// quest_MQ0001_reward_window_did_showed and click_button_close_on_quest_MQ0001_reward_window,
    /// take it to ms_208.
    /// </summary>
    private void run_ms207() {
      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_207");
      Debug.Log(step.GetComment());

      List<string> texts =new List<string> {step.GetText()};
      Action<object> closeAction = delegate {
        Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ0001");
      };

      LearningPanel.Data learningPanelData = new LearningPanel.Data {
        Texts = texts,
        CloseAction = closeAction,
        SpeecherId = 2
      };
      LearningPanel.Create(learningPanelData);
    }
    
    public void quest_MQ0001_reward_window_did_showed() {
      Vector3 avatarArrowPosition = new Vector3(0, 110, -90);
  
      ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
        ArrowId = 7,
        NeedDestroy = false,
        MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
        Type = ManualArrow.ArrowType.Tap
      };
      
      ManualArrow.Create(manualArrowData, avatarArrowPosition);
    }
    
    /// <summary>
    /// Starts ms_208, whose first action destroys the arrow 7 placed when the reward window
    /// appeared.
    /// </summary>
    public void click_button_close_on_quest_MQ0001_reward_window() {
      SetCurrentStep("ms_208");
      StartCurrentStep(null);
    }

    /// <summary>
    /// Final tutorial step; closing its panel completes the manual.
    /// </summary>
    private void run_ms208() {
      ManualArrow.DestroyArrow(7);

      ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_208");
      Debug.Log(step.GetComment());
       
      List<string> texts = new List<string> {step.GetText()};

      // Sets manualCompleted, then starts MQ0002. stage2Completed becomes true only afterwards, so
      // IsQuestsGenerationAllowed is still false while RunQuestManually runs. The
      // "MANUAL_COMPLETED" int written here is the fallback Load checks, and Game.Save runs last.
      Action<object> closeAction = delegate {
        SetManualCompleted(true);
        // quest0002 to start
        Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0002");

        Debug.Log("SetManualCompleted");
        SaveManager.SetInt("MANUAL_COMPLETED", 1);

        // set general manager completed
        SetFirstSearchCompleted(true);
        SetStage2Completed(true);

        GameController.GetSingleton().SetManualCompleted();
        Game.Save();
      };
      LearningPanel.Data learningPanelData = new LearningPanel.Data {Texts = texts, CloseAction = closeAction, SpeecherId = 1};
      LearningPanel.Create(learningPanelData);
    }
  
    /// <summary>
    /// Shows the MQ0002 intro. On close, the quest panel opens only if no other window exists.
    /// Before opening it, the method overwrites the CloseAction of the caller's data object with
    /// show_MQ0002_arrow.
    /// </summary>
    public void tap_on_MQ0002_quest_icon_when_not_accepted(StartQuestPanel.Data data) {
      List<string> texts = new List<string> { Localization.GetText("MQ0002_intro") };
      Action<object> closeAction = delegate (object t) {
        if (!Game.GetWindowState().ExistWindows()) {
          data.CloseAction = show_MQ0002_arrow;
          StartQuestPanel.Create(data);
        }
      };

      LearningPanel.Data learningPanelData = new LearningPanel.Data {
        Texts = texts, 
        CloseAction = closeAction, 
        SpeecherId = 1
      };

      LearningPanel.Create(learningPanelData);
    }
    
    /// <summary>
    /// Takes an object so it can serve as a CloseAction; the argument is ignored, and
    /// OnLevelWasLoaded passes null. It scrolls the HUD list to its first item and destroys arrow 1
    /// before recreating it. The new arrow sits 70 units above the HUD panel's y, at z -20.
    /// </summary>
    public void show_MQ0002_arrow(object t) {
      Singleton<HudButtonsList>.GetSingleton().GetComponent<UIScrollList>()
        .ScrollToItem(
          Singleton<HudButtonsList>.GetSingleton().GetComponent<UIScrollList>().GetItem(0), 0.1f);
      ManualArrow.DestroyArrow(1);

      ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
        ArrowId = 1, 
        NeedDestroy = false, 
        MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown, 
        Type = ManualArrow.ArrowType.Tap
      };
      Vector3 arrowPosition = new Vector3(-300, HUDPanel.GetSingleton().gameObject.transform.position.y + 70,
        -20);
      ManualArrow.Create(manualArrowData, arrowPosition);
    }
    
    /// <summary>
    /// Stage 0 becomes 10 on the first store click while the quest runs. Later clicks fail the
    /// stage check and change nothing.
    /// </summary>
    public void store_button_clicked_when_MQ00002_stage_0() {
      Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
      if (quest.IsRunning() && quest.GetStage() == 0) {
        quest.SetStage(10);
        ManualArrow.DestroyArrow(1);
      }
      
    }
        
    /// <summary>
    /// Only logs at stage 10; no arrow is created here.
    /// </summary>
    public void store_bonuses_showed_when_MQ0002_stage_10() {
      Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
      if (quest.IsRunning() && quest.GetStage() == 10) {
        Debug.Log("need create arrow");
      }
    }
    
    /// <summary>
    /// Waits 10 frames through ExecuteAfterFrames, then gives every BonusStoreView showing "BON002"
    /// arrow 100, parented to that view. A view that already has a ManualArrow on itself or a child
    /// is skipped, so repeated calls do not stack arrows.
    /// </summary>
    public void create_attention_potion_store_bonus_arrow() {
      Debug.Log("create_attention_potion_store_bonus_arrow");
      
      GameController.GetSingleton().ExecuteAfterFrames(delegate() {
        BonusStoreView[] views = SceneUtils.FindObjectsOfType<BonusStoreView>();
        foreach (BonusStoreView view in views) {
          if (view.ViewData != null && view.ViewData.GetId() == "BON002") {
            ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
              ArrowId = 100, 
              NeedDestroy = true, 
              Duration = 5, 
              MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,        
              Type = ManualArrow.ArrowType.Tap, HasParent = true, 
              ParentObject = view.gameObject
            };
            Vector3 arrowPosition = new Vector3(-170, -20, -0.2f);

            if (CrSettings.EnableHDBuild) {
              arrowPosition = new Vector3(-130, 100, -0.2f);
            }
          
            if (view.GetComponentInChildren<ManualArrow>() == null) {
              ManualArrow.Create(manualArrowData, arrowPosition);
            }
          }
        }
      }, 10);
      
    }
    
    /// <summary>
    /// Same search as the store version but over BonusInventoryView. x stays at -130 in both
    /// builds, and only y changes for HD.
    /// </summary>
    public void create_attention_potion_inventory_bonus_arrow() {
      GameController.GetSingleton().ExecuteAfterFrames(delegate() {
        BonusInventoryView[] views = SceneUtils.FindObjectsOfType<BonusInventoryView>();
        foreach (BonusInventoryView view in views) {
          if (view.GetData() != null && view.GetData().GetId() == "BON002") {
            ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
              ArrowId = 100,  
              NeedDestroy = true, 
              Duration = 5,
              MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,          
              Type = ManualArrow.ArrowType.Tap,
              HasParent = true, 
              ParentObject = view.gameObject
            };
            Vector3 arrowPosition = new Vector3(-130, -20, -0.2f);
            
            if (CrSettings.EnableHDBuild) {
              arrowPosition = new Vector3(-130, 100, -0.2f);
            }
            
            if (view.GetComponentInChildren<ManualArrow>() == null) {
              ManualArrow.Create(manualArrowData, arrowPosition);
            }
          }
        }
      }, 10);
    }
    
    /// <summary>
    /// The store and inventory arrows share id 100, so either destroy method removes whichever of
    /// them exists.
    /// </summary>
    public void destroy_attention_potion_inventory_bonus_arrow() {
      ManualArrow.DestroyArrow(100);
    }
    public void destroy_attention_potion_store_bonus_arrow() {
      ManualArrow.DestroyArrow(100);
    }

    /// <summary>
    /// The store arrow appears only at stage 10, after the store click and before BON002 is bought.
    /// </summary>
    public void store_bonus_panel_enabled() {
      Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
      if (quest.IsRunning() && quest.GetStage() == 10) {
        create_attention_potion_store_bonus_arrow();
      } 
    }

    public void store_bonus_panel_disabled() {
      destroy_attention_potion_store_bonus_arrow();
    }

    /// <summary>
    /// The inventory arrow appears only at stage 20, after BON002 has been bought.
    /// </summary>
    public void inventory_bonus_panel_enabled() {
      Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
      if (quest.IsRunning() && quest.GetStage() == 20) {
        create_attention_potion_inventory_bonus_arrow();
      } 
    }

    public void inventory_bonus_panel_disabled() {
      destroy_attention_potion_inventory_bonus_arrow();
    }

    /// <summary>
    /// Always removes store arrow 100 first. Arrow 101 is added only for "BON002" at stage 10.
    /// Other elements or stages just lose arrow 100.
    /// </summary>
    public void buy_use_panel_opened(IStoreElementData element) {
      Debug.Log("Buy Use Panel");
      Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
      destroy_attention_potion_store_bonus_arrow();
      if (quest.IsRunning() && quest.GetStage() == 10 && element.GetId() == "BON002") {
        ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
          ArrowId = 101, 
          NeedDestroy = true, 
          Duration = 5, 
          MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,          
          Type = ManualArrow.ArrowType.Tap
        };
        Vector3 arrowPosition = new Vector3(-246, 20, -115f);

        if (CrSettings.EnableHDBuild) {
          arrowPosition = new Vector3(-246, 70, -115f);
        }
        ManualArrow.Create(manualArrowData, arrowPosition);
      }
    }
    
    public void DestroyMQ0002BuyArrow() {
      ManualArrow.DestroyArrow(101);
    }

    /// <summary>
    /// Buying "BON002" at stage 10 removes arrow 101, sets stage 20 and saves. Any other id or
    /// stage is ignored.
    /// </summary>
    public void bonus_bon002_buyed(IStoreElementData element) {
      if (element.GetId() == "BON002") {
        Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
        if (quest.IsRunning() && quest.GetStage() == 10) {
          ManualArrow.DestroyArrow(101);
          quest.SetStage(20);
          Game.Save();
        }
      }
    }
    
    /// <summary>
    /// Arrow 102 is placed with no quest or stage check; the HD build raises y from 20 to 70.
    /// </summary>
    public void create_use_arrow_on_store_buy_use_dialog() {
      ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
        ArrowId = 102, 
        NeedDestroy = true, 
        Duration = 5, 
        MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown, 
        Type = ManualArrow.ArrowType.Tap
      };
      Vector3 arrowPosition = new Vector3(205, 20, -115f);
      if (CrSettings.EnableHDBuild) {
        arrowPosition = new Vector3(205, 70, -115f);
      }
      ManualArrow.Create(manualArrowData, arrowPosition);
    }
    
    public void destroy_use_arrow_on_store_buy_use_dialog() {
      ManualArrow.DestroyArrow(102);
    }
    
    /// <summary>
    /// Using "BON002" at stage 20 sets stage 30 and saves before the end dialog is queued. Stage 30
    /// therefore survives a reload, and OnLevelWasLoaded then shows the dialog until it is closed.
    /// Closing it completes MQ0002 and runs MQ0003.
    /// </summary>
    public void bonus_used(IStoreElementData element) {
      if (element.GetId() == "BON002") {
        Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
        if (quest.IsRunning() && quest.GetStage() == 20) {
          quest.SetStage(30);
          Game.Save();

         List<string> texts = new List<string> {Localization.GetText("MQ0002_end_dialog")};
         
         GameController.GetSingleton().ExecuteWhenNoWindow(delegate(object t) {
           LearningPanel.Data learningPanelData = new LearningPanel.Data {
             SpeecherId = 1,
             Texts = texts,
             CloseAction = delegate(object t1) {
               Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually(quest.GetId());
               Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0003");
             }
           };
           LearningPanel.Create(learningPanelData);
         }, 0.1f);
        }
      }
      
    }
    
    /// <summary>
    /// Arrow 103 lasts 3 instead of 5 and appears only for "BON002" while MQ0002 is at stage 20.
    /// </summary>
    public void CreateInventoryBonusArrow(IStoreElementData element) {
      if (element.GetId() == "BON002") {
        Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
        if (quest.IsRunning() && quest.GetStage() == 20) {
          ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
            ArrowId = 103, 
            NeedDestroy = true, 
            Duration = 3,
            MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown, 
            Type = ManualArrow.ArrowType.Tap
          };
          Vector3 arrowPosition = new Vector3(-65, 270, -40f);
          
          ManualArrow.Create(manualArrowData, arrowPosition);
        }
      }
    }
    public void DestroyInventoryBonusArrow() {
      ManualArrow.DestroyArrow(103);
    }

    /// <summary>
    /// Holds the three flags that GetSaveable fills and Load copies back. Load treats a null
    /// instance as absent and falls back on the "MANUAL_COMPLETED" int.
    /// </summary>
    public class SaveData {
      public bool ManualCompleted;
      public bool Stage2Completed;
      public bool FirstSearchCompleted;
    }
  }
}
