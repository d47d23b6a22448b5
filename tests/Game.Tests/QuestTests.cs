// Quests, the tutorial and achievements: jobs 17, 18, 19 and quest states across a save.
using System.Linq;
using UnityEngine;
using Veltafen;
using Veltafen.Achievments;
using Veltafen.DataResources;
using Veltafen.PlayerAPI;
using Veltafen.Quests;
using Xunit;
using GameApi = Veltafen.Game;

using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>
    /// Each fact hands a static body to Isolated.Run by its name, and every body calls StartGame
    /// with a new path from Isolated.NewDataPath, so the bodies share no game state and need no
    /// order among them.
    /// </summary>
    public class QuestTests
    {
        [Fact] // job 17
        public void SideQuestStartsCompletesAndPaysItsReward() => Isolated.Run(typeof(QuestTests), nameof(SideQuestStartsCompletesAndPaysItsRewardBody));

        /// <summary>
        /// Walks KQ0001 from not started to running, accepted and completed; the test drives the
        /// kill counter and the completion check itself, then takes the reward from the reward
        /// panel.
        /// </summary>
        static void SideQuestStartsCompletesAndPaysItsRewardBody()
        {
            StartGame(Isolated.NewDataPath());
            QuestManager qm = GameApi.GetQuestManager();
            Quest quest = qm.GetQuest("KQ0001");
            // Runs the start check at once, before the tutorial is skipped, so the assert below
            // shows the quest waits while its condition is unmet.
            qm.RunNotStartedQuests();
            Assert.Equal(QuestStatus.not_started, quest.GetState().GetStatus()); // its start needs MQ0004 completed

            SkipTutorial(); // the MQ chain completed; GameController.UpdateGame runs the quests whose conditions hold
            // The quest starts in a later frame, not inside SkipTutorial, so the test waits for it
            // instead of asserting at once.
            Assert.True(Engine.RunUntil(() => quest.IsRunning(), 5));
            // its icon in the HUD's quest list opens StartQuestPanel, where it is accepted
            Press(UnityEngine.Object.FindObjectsOfType<StartQuestListContainer>().First(c => c.GetData().QuestId == "KQ0001").transform.Find("questInfoButton").GetComponent<UIButton>());
            // Press steps one frame after the tap, so the accepted state and the closed panel are
            // both checked right after it.
            Press(Button(Find<StartQuestPanel>(), "acceptButton"));
            Assert.True(quest.GetState().IsAccepted());
            Assert.Null(Find<StartQuestPanel>());

            // each kill of E0001 as ActiveEnemyProcessor reports it
            qm.IncreaseEnemyCounterOnRunningSideKillEnemyQuests("E0001", 1);
            // Completion is asked for after each counter change; after one kill the quest still
            // runs, and the second kill below completes it, two kills of E0001 in all.
            qm.CompleteQuests(QuestType.side_kill_enemy);
            Assert.True(quest.IsRunning());
            // the journal (the HUD's journal button): its quest tab shows the running quest's entry
            PressHud(HUDPanel.HudButtonType.journal);
            // The tab is tapped and one frame stepped, so the detail name is filled before it is
            // compared with the journal entry's name from the resources.
            Assert.True(UnityEngine.Object.FindObjectsOfType<UIPanelTab>().First(t => t.name == "questTab").Tap());
            Engine.Step();
            Assert.Equal(Res.GetQuestInfoResourceManager().GetJournalEntry(quest.GetData().GetJournalEntry().GetId()).GetName(), Find<SideQuestPanel>().detailQuestName.Text);
            Press(Find<Journal>().closeButton);
            // The second kill, followed by the same completion check, finishes the quest.
            qm.IncreaseEnemyCounterOnRunningSideKillEnemyQuests("E0001", 1);
            qm.CompleteQuests(QuestType.side_kill_enemy);
            Assert.True(qm.IsCompleted("KQ0001"));
            Assert.Equal(1, GameApi.GetAchievmentManager().GetAchievment("A0024").State.Rank); // AC_COMPLETE_N_SIDE_QUESTS ranked it up

            PlayerStats stats = GameApi.GetPlayerStats();
            // Silver is read just before the take button, so the check counts only what the reward
            // adds: 300 passed through the player's silver bonus, whatever bonus is active.
            int silver = stats.GetSilver();
            // The reward panel comes up in a later frame, so the test waits up to 10 for it.
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<SideQuestRewardPanel>() != null, 10));
            Assert.True(UnityEngine.Object.FindObjectOfType<SideQuestRewardPanel>().controls.takeButton.Tap());
            Assert.Equal(silver + stats.GetSilverBonusModifiedValue(300), stats.GetSilver());
        }

        [Fact] // job 18
        public void TutorialRunsFromMs100AndSkippingCompletesTheChain()
        {
            // Two separate runs, each on its own data path: the step-by-step tutorial, then the
            // standalone build's skip button.
            Isolated.Run(typeof(QuestTests), nameof(TutorialRunsFromMs100AndSkippingCompletesTheChainBody));
            Isolated.Run(typeof(QuestTests), nameof(SkipButtonBody));
        }

        // the standalone build's tutorial panel has a skip button: it completes the chain
        static void SkipButtonBody()
        {
            // Standalone without cheats, set before StartGame so the game starts as that build.
            SettingsTests.BuildFlags(true, false);
            StartGame(Isolated.NewDataPath());
            // The first start's name dialog is put away before the tutorial panel's skip button is
            // pressed.
            Press(Button(Find<InputNameDialog>(), "okButton"));
            Press(Button(Find<LearningPanel>(), "skipButton"));
            // Each id is also passed as the assert's message, so a failure names the quest that
            // was not completed.
            foreach (string id in new[] { "MQ0001", "MQ0002", "MQ0003", "MQ0004", "MQ0005", "MQ0006", "MQ0007", "MQ0008", "MQ00010", "MQ00012" })
                Assert.True(GameApi.GetQuestManager().IsCompleted(id), id);
            Assert.True(GameApi.GetManualManager().IsManualCompleted());
            // Input is unlocked at once, but the panel and the Spot are checked only after two
            // frames have passed.
            Assert.False(GameApi.GetGameState().IsInputLocked());
            Engine.RunFrames(2);
            Assert.Null(Find<LearningPanel>());
            Assert.Null(Find<Spot>());
        }

        /// <summary>
        /// Steps a first start's tutorial from ms_100 to ms_108, reading the step ManualManager
        /// reports after each panel closed or object taken.
        /// </summary>
        static void TutorialRunsFromMs100AndSkippingCompletesTheChainBody()
        {
            StartGame(Isolated.NewDataPath());
            ManualManager manual = GameApi.GetManualManager();
            Assert.Equal("ms_100", manual.GetCurrentStep());
            // A first start already holds 15 of T001 at ms_100.
            Assert.Equal(15, GameApi.GetInventoryManager().GetToolManager().GetItemCount("T001"));
            Press(Button(Find<InputNameDialog>(), "okButton"));

            // Closing this panel moves the tutorial to ms_101, which shows a Spot and locks input;
            // two frames pass before the step is read.
            Assert.True(Button(UnityEngine.Object.FindObjectOfType<LearningPanel>(), "closeButton").Tap());
            Engine.RunFrames(2);
            Assert.Equal("ms_101", manual.GetCurrentStep());
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<Spot>());
            Assert.True(GameApi.GetGameState().IsInputLocked());

            // The next panel appears in a later frame, so the test waits for it; closing it leads
            // to ms_102 and its ManualArrow.
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<LearningPanel>() != null, 5));
            Assert.True(Button(UnityEngine.Object.FindObjectOfType<LearningPanel>(), "closeButton").Tap());
            Engine.RunFrames(2);
            Assert.Equal("ms_102", manual.GetCurrentStep());
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<ManualArrow>());

            // ms_103: room 9's door on the map, the tutorial's search: each object as the tutorial shows it, the magnifier at ms_106
            TapPinch(GameObject.Find("SearchRoomMarker9"));
            // The marker tap loads room_9 behind the LoadLevelPanel; the test goes on only once
            // the scene is loaded and that panel is gone.
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "room_9" && Find<LoadLevelPanel>() == null, 20));
            CloseLearningPanel();
            Assert.Equal("ms_104", manual.GetCurrentStep());
            // Object 0 is taken by a plain tap; after it and its panel the step is ms_106, where
            // the magnifier is pressed before object 1.
            TakeTutorialObject(0);
            CloseLearningPanel();
            Assert.Equal("ms_106", manual.GetCurrentStep());
            Press(Find<MagnifierToolButton>().GetComponent<UIButton>());
            TakeTutorialObject(1);
            CloseLearningPanel();
            // Objects 2 and 3 follow with no panel between them; after the fourth the search
            // reports success.
            TakeTutorialObject(2);
            TakeTutorialObject(3);
            Assert.Equal(SearchResultStatus.success, GameApi.GetGameState().GetLastSearchResultStatus());
            Assert.True(Engine.RunUntil(() => Find<ExitRoomPanel>() != null, 20));
            // Closing the exit panel moves the tutorial to ms_108.
            Press(Find<ExitRoomPanel>().controls.closeBigButton);
            Assert.Equal("ms_108", manual.GetCurrentStep());
        }

        /// <summary>
        /// Waits for a LearningPanel to appear, then presses its close button; Press fails the test
        /// if the tap is refused.
        /// </summary>
        static void CloseLearningPanel()
        {
            Assert.True(Engine.RunUntil(() => Find<LearningPanel>() != null, 5));
            Press(Button(Find<LearningPanel>(), "closeButton"));
        }

        /// <summary>
        /// Finds the object by its id, taps it through the pinch camera and waits until it is
        /// destroyed: a destroyed Unity object converts to false, so !so turns true.
        /// </summary>
        static void TakeTutorialObject(int number)
        {
            TutorialSearchObject so = UnityEngine.Object.FindObjectsOfType<TutorialSearchObject>().First(o => o.GetObjectId() == number);
            TapPinch(so.gameObject);
            Assert.True(Engine.RunUntil(() => !so, 5));
        }

        [Fact] // job 19
        public void CounterPastARankRanksTheAchievmentUpAndPaysItsReward() => Isolated.Run(typeof(QuestTests), nameof(CounterPastARankRanksTheAchievmentUpAndPaysItsRewardBody));

        /// <summary>
        /// One AC_MEET_N_PATIENTS count ranks A0001 up within the IncreaseCounter call: rank 1 and
        /// the counter back to 0 are checked at once, the reward through its dialog later.
        /// </summary>
        static void CounterPastARankRanksTheAchievmentUpAndPaysItsRewardBody()
        {
            StartGame(Isolated.NewDataPath());
            SkipTutorial();
            // the reward dialog waits for a hallway (the map's loading panel gone first)
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<LoadLevelPanel>() == null, 5));
            Location hallway = Res.GetLocationManager().GetLocationsOfType(LocationType.hallway).First();
            ObjectUtils.LoadLevel(hallway.GetScene());
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == hallway.GetScene(), 10));

            Achievment a = GameApi.GetAchievmentManager().GetAchievment("A0001");
            // The T001 count is read before the reward, so the check is exactly one more T001.
            int tools = GameApi.GetInventoryManager().GetToolManager().GetItemCount("T001");
            GameApi.GetGameCountersManager().IncreaseCounter(GameCountersManager.AC_MEET_N_PATIENTS, 1);
            Assert.Equal(1, a.State.Rank);
            Assert.Equal(0, GameApi.GetGameCountersManager().GetCounter(GameCountersManager.AC_MEET_N_PATIENTS));

            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<AchievmentRankRewardPanel>() != null, 20));
            Assert.True(Button(UnityEngine.Object.FindObjectOfType<AchievmentRankRewardPanel>(), "getRewardButton").Tap());
            Assert.Equal(tools + 1, GameApi.GetInventoryManager().GetToolManager().GetItemCount("T001"));

            // the HUD's achievments button: A0001 shown at its next rank, 0 of 10 patients
            Assert.True(Engine.RunUntil(() => !GameApi.GetWindowState().ExistWindows(), 5));
            PressHud(HUDPanel.HudButtonType.achievments);
            // Reads the SpriteText of a named child; used to find A0001's view by its name and to
            // read its progress.
            System.Func<Component, string, string> text = (c, field) => c.transform.Find(field).GetComponent<SpriteText>().Text;
            AchievmentDataContainer view = null;
            // The assignment inside the condition keeps the view found when it first matches,
            // since the views may appear over several frames.
            Assert.True(Engine.RunUntil(() => (view = UnityEngine.Object.FindObjectsOfType<AchievmentDataContainer>().FirstOrDefault(v => text(v, "rankNameText") == a.Data.Name)) != null, 5));
            Assert.Equal("0/10", text(view, "rankProgressText"));
            // its medals, one per rank: the reached rank's medal, the others' blank (medal_0); the stand-in sprite keeps the texture set on it
            Assert.Equal(new[] { 1, 0, 0, 0, 0 }.Select(r => "Textures/Achievments/medal_" + r), UnityEngine.Object.FindObjectsOfType<AchievmentMedalView>()
                .Where(m => m.transform.parent == view.transform).OrderBy(m => m.name).Select(m => Play.Icon(m.GetComponent<SpriteBase>())));
        }

        [Fact] // job 17: quest states survive a save and a reload
        public void QuestStatesSurviveSaveAndReload() => Isolated.Run(typeof(QuestTests), nameof(QuestStatesSurviveSaveAndReloadBody));

        /// <summary>
        /// Saves a running, accepted KQ0001 with one E0001 kill, wipes the quest states in memory,
        /// reloads, and checks each state came back from the save.
        /// </summary>
        static void QuestStatesSurviveSaveAndReloadBody()
        {
            StartGame(Isolated.NewDataPath());
            SkipTutorial();
            QuestManager qm = GameApi.GetQuestManager();
            Assert.True(Engine.RunUntil(() => qm.IsRunning("KQ0001"), 5));
            qm.IncreaseEnemyCounterOnRunningSideKillEnemyQuests("E0001", 1);
            qm.GetQuest("KQ0001").SetAccepted(true);
            // The save comes after all three changes, so each of them is in it.
            GameApi.Save();

            qm.GetManualQuestHelper().ResetAll(); // the states in memory are gone
            // Shows the reset took hold, so MQ0004 completed after the reload can come only from
            // the save.
            Assert.False(qm.IsCompleted("MQ0004"));
            GameController.GetSingleton().Reload(); // the game's reload: a new player, everything loaded from the save
            Assert.True(qm.IsCompleted("MQ0004"));
            Assert.True(qm.IsRunning("KQ0001"));
            Assert.True(qm.GetQuest("KQ0001").GetState().IsAccepted());
            Assert.Equal(1, qm.GetQuest("KQ0001").GetState().GetEnemyCounter("E0001"));
            Assert.Equal(QuestStatus.not_started, qm.GetQuest("PQ0001").GetState().GetStatus());
        }
    }
}
