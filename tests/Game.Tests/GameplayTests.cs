// Rooms, the search, enemies, patients, health, levels, alchemy, mini-story, blocks: jobs 4-11, 14, 30, 31.
using System;
using System.Linq;
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;
using Veltafen.PlayerAPI;
using Xunit;
using GameApi = Veltafen.Game;

using static Game.Tests.Play;

namespace Game.Tests
{
    public class GameplayTests
    {
        // from scene 0 to the map, the tutorial skipped (as its skip button does)
        static string StartGame()
        {
            // Each game gets a new data path, so no saved state carries over between tests.
            string dir = Isolated.NewDataPath();
            StartPastTutorial(dir);
            return dir;
        }

        // loads a scene as the game does, and takes the achievement rewards that pop up there
        static void Load(string scene)
        {
            ObjectUtils.LoadLevel(scene);
            // A load is done when the scene name matches and its loading panel is gone, within 20
            // seconds.
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == scene && Find<LoadLevelPanel>() == null, 20));
            TakeRewards();
        }

        /// <summary>
        /// Panels already tapped are kept here so that each panel is tapped only once, even if it
        /// stays up for frames after its tap.
        /// </summary>
        static readonly System.Collections.Generic.HashSet<Component> taken = new System.Collections.Generic.HashSet<Component>();

        // the achievement and side quest rewards and the daily bonus that pop up, taken
        internal static void TapRewards()
        {
            foreach (AchievmentRankRewardPanel p in UnityEngine.Object.FindObjectsOfType<AchievmentRankRewardPanel>())
                if (taken.Add(p)) Button(p, "getRewardButton").Tap();
            foreach (DailyBonusPanel p in UnityEngine.Object.FindObjectsOfType<DailyBonusPanel>())
                if (taken.Add(p)) p.closeButton.Tap();
            foreach (SideQuestRewardPanel p in UnityEngine.Object.FindObjectsOfType<SideQuestRewardPanel>())
                if (taken.Add(p)) p.controls.takeButton.Tap();
            foreach (FirstPurchaseBonusPanel p in UnityEngine.Object.FindObjectsOfType<FirstPurchaseBonusPanel>()) // from level 5
                if (taken.Add(p)) Button(p, "closeButton").Tap();
        }

        // takes every achievement reward that pops up (one after another), until none has come for a while
        static void TakeRewards()
        {
            float quiet = 0;
            Assert.True(Engine.RunUntil(() =>
            {
                quiet += Time.deltaTime;
                TapRewards();
                // Only a rank reward or a loading panel restarts the count. The daily bonus and
                // the other panels are tapped but do not keep the wait going.
                if (Find<AchievmentRankRewardPanel>() != null || Find<LoadLevelPanel>() != null) quiet = 0;
                // It returns after 1.5 seconds with no reward or loading panel. If they keep
                // coming for 30 seconds, the assert fails.
                return quiet > 1.5f;
            }, 30));
        }

        // a tap on a door (a marker through the pinch camera) until the scene it leads to is up
        static void Walk(string marker, string scene)
        {
            TapPinch(GameObject.Find(marker));
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == scene && Find<LoadLevelPanel>() == null, 20));
            TakeRewards();
        }

        // from the room's hallway: a tap on the room's door, then the enter button of its panel
        internal static void EnterRoom(int id = 4)
        {
            // The room is opened first, so its door marker and panel allow entry.
            GameApi.GetPlayerLocationsManager().Open(id);
            // A room's hallway is the scene of its first linked location.
            string hallway = Res.GetLocationManager().GetScene(Res.GetLocationManager().GetLocation(id).GetLinkedLocations()[0]);
            // Taking the rewards keeps the door tap from being blocked when no load happens.
            if (Application.loadedLevelName != hallway) Load(hallway);
            else TakeRewards();
            TapPinch(GameObject.Find("SearchRoomMarker" + id));
            Assert.True(Engine.RunUntil(() => Find<EnterRoomPanel>() != null, 5));
            Assert.True(Find<EnterRoomPanel>().controls.enterButton.Tap());
            // SearchManager is tested through Unity's bool conversion, so a missing or destroyed
            // singleton counts as not ready. The processor must also exist before FindAll can read
            // its counts.
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "room_" + id && SearchManager.GetSingleton(false)
                && SearchManager.GetSingleton(false).GetProcessor() != null && Find<LoadLevelPanel>() == null, 20));
        }

        // waits for a panel (taking the achievement rewards that come first) and presses its button
        static void Press<T>(string button) where T : Component
        {
            // Rewards are taken while waiting, since they come first and cover the panel. The
            // panel's type name is the failure message.
            Assert.True(Engine.RunUntil(() => { TapRewards(); return Find<T>() != null; }, 10), typeof(T).Name);
            Assert.True(Button(Find<T>(), button).Tap());
            // Two frames let the press take effect before the next step.
            Engine.RunFrames(2);
        }

        // every listed object found by tapping it
        internal static void FindAll()
        {
            var processor = SearchManager.GetSingleton(false).GetProcessor();
            // The loop needs a first active object on every pass while any are left. Otherwise the
            // tap falls on a null object.
            while (processor.NumberFounded() < processor.NumberTotal())
            {
                int found = processor.NumberFounded();
                SearchableObject so = SearchManager.GetSingleton(false).GetFirstActiveObject();
                TapPinch(so.gameObject);
                // The count is read before the tap, and exactly one more object must be found. The
                // tapped object must also be destroyed (Unity's null), or the wait fails after 5
                // seconds.
                Assert.True(Engine.RunUntil(() => processor.NumberFounded() == found + 1 && !so, 5)); // taken, flown to the list
            }
        }

        /// <summary>
        /// Each test runs its body through Isolated.Run by type and method name. The body must stay
        /// static, with nameof keeping the name in step.
        /// </summary>
        [Fact] // job 4
        public void RoomOpensFromItsDoorAndIsEnteredForHealth() => Isolated.Run(typeof(GameplayTests), nameof(RoomOpensFromItsDoorAndIsEnteredForHealthBody));

        static void RoomOpensFromItsDoorAndIsEnteredForHealthBody()
        {
            StartGame();
            PlayerStats stats = GameApi.GetPlayerStats();
            Location room = Res.GetLocationManager().GetLocation(4);
            int req = room.GetReqHealth(GameApi.GetPlayerLocationsManager().GetLocationRank(4));

            GameApi.GetPlayerLocationsManager().Open(4);
            Walk("ExitMarker1", "hallway_1"); // the map's door to hallway 1, and back
            Walk("ExitMarker15", Res.GetLocationManager().GetScene(15));
            Walk("ExitMarker1", "hallway_1");
            // This sets health to one below the entry cost. With health 30 and cost 10, it adds
            // -21 and leaves 9.
            stats.AddHealth(-stats.GetHealth() + req - 1);
            TapPinch(GameObject.Find("SearchRoomMarker4"));
            Assert.True(Engine.RunUntil(() => Find<EnterRoomPanel>() != null, 5));
            Assert.Equal(string.Empty, Find<EnterRoomPanel>().controls.roomInfo.transform.Find("recordText").GetComponent<SpriteText>().Text); // never searched: no record
            Assert.True(Find<EnterRoomPanel>().controls.enterButton.Tap());
            Assert.True(Engine.RunUntil(() => Find<Shop>() != null, 5)); // too little health: the shop's food tab
            Assert.Equal("hallway_1", Application.loadedLevelName);
            Play.Press(Find<Shop>().closeButton);
            Engine.RunFrames(2);

            // Ten more puts health at the cost plus nine, enough to enter once.
            stats.AddHealth(10);
            int health = stats.GetHealth();
            Assert.True(Find<EnterRoomPanel>().controls.enterButton.Tap());
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "room_4", 20));
            // Entering takes exactly the room's health cost.
            Assert.Equal(health - req, stats.GetHealth());

            // won once at Beginner (progress 50 in the data): half way to the next rank, on the exit panel and the enter panel
            Assert.True(Engine.RunUntil(() => SearchManager.GetSingleton(false) && SearchManager.GetSingleton(false).GetProcessor() != null, 10));
            FindAll();
            Assert.True(Engine.RunUntil(() => Find<ExitRoomPanel>() != null, 15));
            AssertHalfWay(Find<ExitRoomPanel>().controls.roomInfo);
            PutExitPanelAway();
            TapPinch(GameObject.Find("SearchRoomMarker4"));
            Assert.True(Engine.RunUntil(() => Find<EnterRoomPanel>() != null, 5));
            AssertHalfWay(Find<EnterRoomPanel>().controls.roomInfo);
        }

        static void AssertHalfWay(EnterRoomRoomInfo info)
        {
            Assert.Equal("50%", info.transform.Find("progressText").GetComponent<SpriteText>().Text);
            // The 3 is the number of decimal places compared.
            Assert.Equal(0.5f, info.transform.Find("progressBar").GetComponent<UIProgressBar>().Value, 3);
        }

        static void PutExitPanelAway()
        {
            Assert.True(Engine.RunUntil(() => Find<ExitRoomPanel>() != null, 5));
            Play.Press(Find<ExitRoomPanel>().controls.closeBigButton);
            TakeRewards();
        }

        [Fact] // job 5
        public void SearchFindsEveryObjectAndATimeOutFails() => Isolated.Run(typeof(GameplayTests), nameof(SearchFindsEveryObjectAndATimeOutFailsBody));

        static void SearchFindsEveryObjectAndATimeOutFailsBody()
        {
            StartGame();
            GameApi.GetPlayerStats().AddHealth(100);
            EnterRoom();
            FindAll();
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "hallway_1", 10));
            Assert.Equal(SearchResultStatus.success, GameApi.GetGameState().GetLastSearchResultStatus());

            PutExitPanelAway();
            EnterRoom();
            // paused, the time stands; resumed, it runs out
            Play.Press(Find<SearchPauseButton>().GetComponent<UIButton>());
            Assert.Equal(MivizaTests.OfferName, Find<OfferViewCommon>().offerName.Text); // the store's offer pack shows
            float time = SearchTimer.GetSingleton(false).GetValue();
            Engine.RunSeconds(5);
            // While paused, the timer must not move over five seconds.
            Assert.Equal(time, SearchTimer.GetSingleton(false).GetValue());
            Play.Press(Find<PausedPanel>().closeButton);
            // The wait allows the room's base search time plus 20 seconds.
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "hallway_1", Res.GetGamePlayResourceManager().GetBaseSearchTime() + 20));
            Assert.Equal(SearchResultStatus.fail, GameApi.GetGameState().GetLastSearchResultStatus());

            // the exit button asks first; confirmed, the search ends as lost
            PutExitPanelAway();
            EnterRoom();
            Play.Press(Find<ExitSearchRoomButton>().GetComponent<UIButton>());
            Play.Press(Button(Find<ActionMessageBoxPanel>(), "positiveButton"));
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "hallway_1", 10));
            Assert.Equal(SearchResultStatus.fail, GameApi.GetGameState().GetLastSearchResultStatus());
        }

        [Fact] // job 6
        public void MagnifierHighlightsAnObjectAndWithNoneTheBuyPanelSellsOne() => Isolated.Run(typeof(GameplayTests), nameof(MagnifierHighlightsAnObjectAndWithNoneTheBuyPanelSellsOneBody));

        static void MagnifierHighlightsAnObjectAndWithNoneTheBuyPanelSellsOneBody()
        {
            StartGame();
            GameApi.GetPlayerStats().AddHealth(100);
            var tools = GameApi.GetInventoryManager().GetToolManager();
            tools.AddItem("T001", 1);
            EnterRoom();
            int count = tools.GetItemCount("T001");

            SearchableObject so = SearchManager.GetSingleton(false).GetFirstActiveObject();
            // It is painted black so the highlight's change to white can be seen. A material
            // already white would pass at once.
            so.GetComponent<Renderer>().material.SetColor("_Color", new Color(0, 0, 0));
            Assert.True(MagnifierToolButton.GetSingleton(false).GetComponent<UIButton>().Tap());
            // The magnifier is used up on the tap itself, before the highlight ends.
            Assert.Equal(count - 1, tools.GetItemCount("T001"));
            Assert.True(Engine.RunUntil(() => so.GetComponent<Renderer>().material.GetColor("_Color") == Color.white, 5));

            tools.RemoveItem("T001", tools.GetItemCount("T001"));
            Engine.RunSeconds(1);
            // The silver is added so the buy panel's purchase can be paid. Only a decrease is
            // checked, not the price.
            GameApi.GetPlayerStats().AddSilver(1000);
            int silver = GameApi.GetPlayerStats().GetSilver();
            Assert.True(MagnifierToolButton.GetSingleton(false).GetComponent<UIButton>().Tap());
            Assert.True(Engine.RunUntil(() => Find<BuyToolPanel>() != null, 5));
            Assert.Equal(MivizaTests.OfferName, Find<OfferViewCommon>().offerName.Text); // and the offer pack
            Button(Find<BuyToolPanel>(), "buyButton").Tap();
            Assert.True(Engine.RunUntil(() => tools.GetItemCount("T001") == 1, 5));
            Assert.True(GameApi.GetPlayerStats().GetSilver() < silver);
        }

        [Fact] // job 7
        public void WonSearchPaysTheRoomAndPlayAgainReEnters() => Isolated.Run(typeof(GameplayTests), nameof(WonSearchPaysTheRoomAndPlayAgainReEntersBody));

        static void WonSearchPaysTheRoomAndPlayAgainReEntersBody()
        {
            StartGame();
            PlayerStats stats = GameApi.GetPlayerStats();
            stats.AddHealth(100);
            EnterRoom();
            FindAll();
            Assert.True(Engine.RunUntil(() => Find<ExitRoomPanel>() != null, 15));
            int score = ShownScore();
            Assert.Equal(GameApi.GetPlayerLocationsManager().GetRecord(4), score); // the panel shows the score recorded
            TakeRewards();
            Assert.True(GameApi.GetPlayerLocationsManager().GetRecord(4) > 0);
            Assert.True(GameApi.GetPlayerLocationsManager().GetProgress(4) > 0);
            BuyFromMarketView(stats);

            int exp = stats.GetExp(), silver = stats.GetSilver(), health = stats.GetHealth();
            GamePlay.RoomRewardData reward = GamePlay.GetRoomRewardData();
            Assert.True(Find<EnterAgainButton>().GetComponent<UIButton>().Tap());
            // The two ints are added before the string is joined, left to right. So 40 and 10 give
            // "50 silver added", not "4010 silver added".
            string note = reward.AffectedSilver + reward.BonusSilverAddition + " silver added"; // its note, before the room loads
            // The wait is only one second because the note must show while still on the exit
            // panel, before the room reloads.
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectsOfType<InventoryNotifierText>().Any(n => n.GetComponent<SpriteText>().Text == note), 1));
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "room_4", 20));
            Assert.Equal(silver + reward.AffectedSilver + reward.BonusSilverAddition, stats.GetSilver());
            // A level-up may reset the exp count, so a higher level also passes.
            Assert.True(stats.GetExp() > exp || stats.GetLevel() > 1);
            Assert.True(stats.GetHealth() < health);

            // the second search raises the room's rank: the panel shows the score of the rank it was played at, as recorded
            TakeRewards(); // the first search's achievement
            FindAll();
            Assert.True(Engine.RunUntil(() => Find<ExitRoomPanel>() != null, 15));
            Assert.Equal(LocationRank.Advanced, GameApi.GetPlayerLocationsManager().GetLocationRank(4));
            // The record keeps the higher of the two scores shown.
            Assert.Equal(GameApi.GetPlayerLocationsManager().GetRecord(4), Math.Max(score, ShownScore()));
        }

        // the market view on the won room's panel tapped: its element bought with money enough, then with none the bank opens
        static void BuyFromMarketView(PlayerStats stats)
        {
            Engine.Tap(Camera.main.WorldToScreenPoint(Find<ExitRoomPanel>().controls.marketView.transform.Find("clickCollider").position));
            Assert.True(Engine.RunUntil(() => Find<BuyElementPanel>() != null, 5));
            IStoreElementData item = Find<BuyElementPanel>().GetPanelData();
            // Tools and bonuses are counted by different managers, chosen by the element's store
            // type.
            Func<int> count = () => item.GetStoreDataType() == StoreDataType.tool ? GameApi.GetInventoryManager().GetToolManager().GetItemCount(item.GetId())
                : GameApi.GetInventoryManager().GetBonusManager().GetItemCount(item.GetId());
            int had = count(), gold = stats.GetGold(), silver = stats.GetSilver();
            // The price goes into both gold and silver because the element may cost either. With a
            // price of 30, the total rises by 60 and the buy takes 30 back, so the check below
            // holds whichever currency pays.
            stats.AddGold(item.GetPrice()); stats.AddSilver(item.GetPrice());
            Play.Press(Button(Find<BuyElementPanel>(), "buyButton"));
            Play.Press(Button(Find<StoreBuyUseDialog>(), "buyButton"));
            Assert.Equal(had + 1, count());
            Assert.Equal(gold + silver + item.GetPrice(), stats.GetGold() + stats.GetSilver());
            // With both currencies at zero, the second buy cannot pay. The count stays the same
            // and the bank opens instead.
            stats.AddGold(-stats.GetGold()); stats.AddSilver(-stats.GetSilver());
            Play.Press(Button(Find<StoreBuyUseDialog>(), "buyButton"));
            Assert.Equal(had + 1, count());
            Assert.True(GameApi.GetWindowState().ExistWindow(Bank.PANEL_NAME));
            Play.Press(Find<NetBank>().closeButton);
            Play.Press(Button(Find<StoreBuyUseDialog>(), "closeButton"));
            Play.Press(Button(Find<BuyElementPanel>(), "closeButton"));
        }

        /// <summary>
        /// The score text must be a plain integer, or int.Parse throws.
        /// </summary>
        static int ShownScore() => int.Parse(Find<ExitRoomPanel>().controls.playerCurrentScoreView.transform.Find("currentScoreText").GetComponent<SpriteText>().Text);

        [Fact] // job 8
        public void EnemyIsKilledWithItsWeapon() => Isolated.Run(typeof(GameplayTests), nameof(EnemyIsKilledWithItsWeaponBody));

        static void EnemyIsKilledWithItsWeaponBody()
        {
            StartGame();
            EnemyManager.GetSingleton(false).GenerateEnemyE0001InLocation1();
            // listed on the HUD: a press on its icon shows the enemy's info
            EnemyMapIcon icon = Find<EnemyMapIcon>();
            // The tuple comparison checks the enemy id and the room id in one assert.
            Assert.Equal(("E0001", 1), (icon.GetData().GetId(), icon.GetRoomId()));
            Play.Press(icon.GetComponent<UIListItem>());
            Assert.Equal(Localization.GetText("E0001_name"), Find<InfoIconDialog>().transform.Find("titleText").GetComponent<SpriteText>().Text);
            Play.Press(Button(Find<InfoIconDialog>(), "closeBigButton"));
            // The enemy's weapon has to be in the inventory, and the kill uses it up.
            GameApi.GetInventoryManager().GetOtherManager().AddItem("W001", 1);
            Load("hallway_1");
            Assert.True(Engine.RunUntil(() => Find<EnemyGameObject>() != null, 5));
            TapPinch(Find<EnemyGameObject>().gameObject);
            Assert.True(Engine.RunUntil(() => Find<KillEnemyPanel>() != null, 5));
            Assert.True(Find<KillEnemyPanel>().controls.killButton.Tap());
            Assert.False(EnemyManager.GetSingleton(false).ExistEnemy(1));
            Assert.Equal(0, GameApi.GetInventoryManager().GetOtherManager().GetItemCount("W001"));
            // the kill counters (the first kill completes their achievements' first rank)
            Assert.Equal(1, GameApi.GetAchievmentManager().GetAchievment("A0002").State.Rank);
            Assert.Equal(1, GameApi.GetAchievmentManager().GetAchievment("A0003").State.Rank);
            Assert.True(Engine.RunUntil(() => Find<EnemyGameObject>() == null && Find<EnemyMapIcon>() == null, 2)); // off the list too
        }

        [Fact] // job 9
        public void PatientIsHelpedForItsReward() => Isolated.Run(typeof(GameplayTests), nameof(PatientIsHelpedForItsRewardBody));

        static void PatientIsHelpedForItsRewardBody()
        {
            StartGame();
            // At 100 a patient always comes on the next hallway load.
            Singleton<PatientManager>.GetSingleton(false).patientProb = 100;
            Load("hallway_1");
            Load(Res.GetLocationManager().GetScene(15));
            Assert.True(Singleton<PatientManager>.GetSingleton(false).ExistPatient());
            PatientPlanIcon icon = Find<PatientPlanIcon>();
            PlayerStats stats = GameApi.GetPlayerStats();
            int exp = stats.GetExp(), silver = stats.GetSilver();
            TapPinch(icon.gameObject);
            Assert.True(Engine.RunUntil(() => Find<PatientRewardPanel>() != null, 5));
            PatientRewardPanel panel = Find<PatientRewardPanel>();
            // Silver is paid only when the panel shows a silver amount.
            bool paysSilver = panel.controls.silverCountText.Text != string.Empty;
            Assert.True(panel.controls.takeButton.Tap());
            Assert.False(Singleton<PatientManager>.GetSingleton(false).ExistPatient());
            Assert.Equal(1, GameApi.GetAchievmentManager().GetAchievment("A0001").State.Rank); // patients met
            Assert.Equal(paysSilver, stats.GetSilver() > silver);
            Assert.True(stats.GetExp() >= exp);
        }

        [Fact] // job 10
        public void HealthRegeneratesWithGameTimeUpToTheMaximum() => Isolated.Run(typeof(GameplayTests), nameof(HealthRegeneratesWithGameTimeUpToTheMaximumBody));

        static void HealthRegeneratesWithGameTimeUpToTheMaximumBody()
        {
            StartGame();
            WinSearch(4); // the HUD comes back after a search, its health timer with it
            PlayerStats stats = GameApi.GetPlayerStats();
            // Health is drained by the maximum and then set to two below it. The asserts below
            // expect exactly maximum minus two.
            stats.AddHealth(-GamePlay.GetMaxHealth());
            stats.AddHealth(GamePlay.GetMaxHealth() - 2);
            Assert.NotNull(Find<HealthTimer>()); // on the HUD
            // One interval plus two seconds of margin gives one point back.
            Engine.RunSeconds(Settings.GetDisableInterval() + 2);
            Assert.Equal(GamePlay.GetMaxHealth() - 1, stats.GetHealth());
            // Three intervals would give more than the one missing point, so this checks that
            // health stops at the maximum.
            Engine.RunSeconds(3 * Settings.GetDisableInterval());
            Assert.Equal(GamePlay.GetMaxHealth(), stats.GetHealth());

            // in a hallway with low health, no food and no tools, the notifier's hints: each opens the store on its tab
            Load("hallway_1");
            var inventory = GameApi.GetInventoryManager();
            // With no tools, no food and zero health, both hints of the notifier show.
            foreach (var items in new[] { inventory.GetToolManager(), inventory.GetFoodManager() })
                foreach (var item in items.GetItems().ToList()) items.RemoveItem(item.GetId(), item.GetCount());
            stats.AddHealth(-stats.GetHealth());
            foreach (var (icon, tab) in new[] { ("healthIcon", "foodTab"), ("toolsIcon", "toolsTab") })
            {
                var hint = Find<HealthToolsNotifier>().transform.Find(icon).GetComponent<HealthToolsNotifierIconPanel>();
                // Any open window, such as a reward, has to be gone first, or the hint's button
                // press does not reach the store.
                Assert.True(Engine.RunUntil(() => { TapRewards(); return hint.IsVisible() && !GameApi.GetWindowState().ExistWindows(); }, 5));
                Play.Press(Button(hint, "btnAction"));
                Assert.True(Engine.RunUntil(() => Find<Shop>() != null, 5));
                // The tab is looked up under this shop only, so a tab of the same name elsewhere
                // is not taken. Value is true for the selected tab.
                Assert.True(UnityEngine.Object.FindObjectsOfType<UIPanelTab>().First(t => t.name == tab && t.transform.parent == Find<Shop>().transform).Value);
                Play.Press(Button(Find<Shop>(), "closeButton"));
            }
        }

        [Fact] // job 11
        public void ExpPastTheThresholdRaisesTheLevel() => Isolated.Run(typeof(GameplayTests), nameof(ExpPastTheThresholdRaisesTheLevelBody));

        static void ExpPastTheThresholdRaisesTheLevelBody()
        {
            StartGame();
            PlayerStats stats = GameApi.GetPlayerStats();
            Assert.Equal(1, stats.GetLevel());
            Assert.False(GameApi.GetPlayerLocationsManager().IsOpened(4)); // room 4 needs level 2
            int gold = stats.GetGold();
            stats.AddExp(120, false);
            Assert.True(Engine.RunUntil(() => stats.GetLevel() == 2, 5));
            // level 2's base (gameplay.xml) plus the level-up addition, health filled up, gold for the level
            Assert.Equal(105 + Settings.HealthAdditionForLevel, GamePlay.GetMaxHealth());
            Assert.Equal(GamePlay.GetMaxHealth(), stats.GetHealth());
            Assert.Equal(gold + Settings.GoldForLevel, stats.GetGold());
            Assert.True(Engine.RunUntil(() => Find<LevelUpPanel>() != null, 5));
            // Room 4 opens only after the level-up, within ten seconds.
            Assert.True(Engine.RunUntil(() => GameApi.GetPlayerLocationsManager().IsOpened(4), 10));
        }

        [Fact] // job 14
        public void AlchemyBrewsABonusFromItsIngredients() => Isolated.Run(typeof(GameplayTests), nameof(AlchemyBrewsABonusFromItsIngredientsBody));

        static void AlchemyBrewsABonusFromItsIngredientsBody()
        {
            StartGame();
            // Exactly the formula's counts are added, so after one brew every ingredient must be
            // back to zero.
            BonusData bonus = Res.GetStoreResourceManager().GetBonusManager().GetBonuses()[0];
            var ingredients = GameApi.GetInventoryManager().GetIngredientManager();
            foreach (BonusFormulaEntry fe in bonus.GetFormula().GetEntries()) ingredients.AddItem(fe.GetIngredientId(), fe.GetIngredientCount());
            int bonuses = GameApi.GetInventoryManager().GetBonusManager().GetItemCount(bonus.GetId());
            PressHud(HUDPanel.HudButtonType.alchemy);
            Assert.NotNull(Find<AlchemyPanel>());
            Assert.True(Find<AlchemyPanel>().combineButton.Tap());
            Assert.True(Engine.RunUntil(() => GameApi.GetInventoryManager().GetBonusManager().GetItemCount(bonus.GetId()) == bonuses + 1, 10));
            foreach (BonusFormulaEntry fe in bonus.GetFormula().GetEntries()) Assert.Equal(0, ingredients.GetItemCount(fe.GetIngredientId()));
        }

        [Fact] // job 30: MS001 from its start (level 7, hallway 2) through each stage as a player meets it to its reward; its journal
        public void MiniStoryMovesThroughItsStagesToItsReward() => Isolated.Run(typeof(GameplayTests), nameof(MiniStoryMovesThroughItsStagesToItsRewardBody));

        static void MiniStoryMovesThroughItsStagesToItsRewardBody()
        {
            StartGame();
            PlayerStats stats = GameApi.GetPlayerStats();
            stats.SetExp(1400); // a level 7 player
            Load("hallway_2");
            Press<MSPlayerMindPanel>("closeButton");
            Press<NotePanel>("acceptButton");
            Mind(1);

            Load("hallway_2"); // stage 1: the symbol on its wall
            Clue("MS001_Symbol");
            Mind(2);
            WinSearch(9); // stage 2: room 9 won, back in the hallway
            Press<NotePanel>("acceptButton");
            Mind(4);

            Singleton<PatientManager>.GetSingleton(false).patientProb = 100; // stage 4: a patient met in its hallway
            Load(Res.GetLocationManager().GetScene(15));
            // The hallway loaded is the scene of the patient's room.
            Load(Res.GetLocationManager().GetScene(Find<PatientPlanIcon>().GetRoomId()));
            TapPinch(Find<PatientPlanIcon>().gameObject);
            Assert.True(Engine.RunUntil(() => Find<PatientRewardPanel>() != null, 5));
            Assert.True(Find<PatientRewardPanel>().controls.takeButton.Tap());
            Mind(5);

            Load("hallway_8"); // stage 5: the ampoule
            Clue("MS001_Ampul");
            Mind(6);
            WinSearch(14); // stage 6: room 14 won
            Mind(7);

            EnemyManager.GetSingleton(false).GenerateEnemyE0001InLocation1(); // stage 7: the enemy killed
            GameApi.GetInventoryManager().GetOtherManager().AddItem("W001", 1);
            // With both weapons in the inventory, either enemy found first can be killed.
            GameApi.GetInventoryManager().GetOtherManager().AddItem("W002", 1); // E0002 may have come to hallway 1 too
            Load("hallway_1");
            TapPinch(Find<EnemyGameObject>().gameObject);
            Assert.True(Engine.RunUntil(() => Find<KillEnemyPanel>() != null, 5));
            Assert.True(Find<KillEnemyPanel>().controls.killButton.Tap());
            Mind(8);

            Load("hallway_1"); // stage 8: the note
            Clue("MS001_Note");
            Press<NotePanel>("acceptButton");
            Mind(9);
            int silver = stats.GetSilver();
            WinSearch(6); // stage 9: room 6 won, the reward
            Press<ExpSilverRewardPanel>("takeButton");
            // Stage 10 follows the last stage, after the reward is taken.
            Assert.Equal(10, Singleton<MSManager>.GetSingleton(false).GetStage(MSManager.MS001));
            Assert.True(Engine.RunUntil(() => stats.GetSilver() >= silver + 10, 5));
            // the journal holds the twelve records in the order met
            var entry = GameApi.GetMSJournalManager().GetEntry(MSManager.MS001);
            // There must be exactly twelve records, numbered 1 to 12 in that order.
            Assert.Equal(Enumerable.Range(1, 12).Select(n => "MS001_REC_" + n), entry.GetRecords());
            // seen in the mini-story tab of the journal (the HUD's journal button), a record a page
            Assert.True(Engine.RunUntil(() => !GameApi.GetWindowState().ExistWindows(), 5));
            PressHud(HUDPanel.HudButtonType.journal);
            Assert.True(UnityEngine.Object.FindObjectsOfType<UIPanelTab>().First(t => t.name == "miniStoryTab").Tap());
            // One step gives the tab time to build its detail view before it is looked up.
            Engine.Step();
            MSJournalDetailView page = Find<MSJournalDetailView>();
            foreach (string record in entry.GetRecords())
            {
                Assert.Equal(entry.GetRecordData(record).GetText(), page.transform.Find("textContainer").GetComponent<UIListItemContainer>().Text);
                // Next is also pressed after the last record.
                Press<MSJournalDetailView>("nextButton");
            }
        }

        // the player's thought closed: the stage it completes
        static void Mind(int stage)
        {
            Press<MSPlayerMindPanel>("closeButton");
            // The stage passed in is awaited directly, so a stage reached without its own thought
            // is skipped over.
            Assert.True(Engine.RunUntil(() => Singleton<MSManager>.GetSingleton(false).GetStage(MSManager.MS001) == stage, 5));
        }

        // a clue of the hallway tapped and its close-up closed
        static void Clue(string name)
        {
            TapPinch(GameObject.Find(name));
            Press<MSItemPanel>("closeButton");
        }

        // the room entered from its hallway, every object found, back in the hallway
        static void WinSearch(int id)
        {
            // The extra health makes sure the room's entry cost can be paid.
            GameApi.GetPlayerStats().AddHealth(100);
            EnterRoom(id);
            FindAll();
            Assert.True(Engine.RunUntil(() => Find<ExitRoomPanel>() != null, 15));
            Play.Press(Find<ExitRoomPanel>().controls.closeBigButton);
            TakeRewards(); // the room's rewards and the search counters' achievements
        }
    }
}
