// Store, inventory, collections, story sets, bonuses and the HUD: jobs 12, 13, 15, 16, 20, 21, 23, 25.
using System;
using System.Linq;
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;
using Xunit;
using GameApi = Veltafen.Game;

using static Game.Tests.Play;

namespace Game.Tests
{
    public class EconomyTests
    {
        /// <summary>
        /// Adds the difference, so the result is the absolute amount: from 250, a target of 1000
        /// adds 750.
        /// </summary>
        static void SetSilver(int silver) => GameApi.GetPlayerStats().AddSilver(silver - GameApi.GetPlayerStats().GetSilver(), false);

        /// <summary>
        /// Several tool views can be open, so the one wanted is picked by T001's localized name;
        /// the buy button then needs the dialog's confirmation.
        /// </summary>
        static void BuyT001InTheShop()
        {
            PressHud(HUDPanel.HudButtonType.store);
            string name = Localization.GetText("T001_name");
            ToolsStoreView view = null;
            Assert.True(Engine.RunUntil(() => (view = UnityEngine.Object.FindObjectsOfType<ToolsStoreView>()
                .FirstOrDefault(v => v.controls.nameText.Text == name)) != null, 10));
            Press(view.controls.buyButton);
            Press(Button(UnityEngine.Object.FindObjectOfType<StoreBuyUseDialog>(), "buyButton"));
        }

        /// <summary>
        /// Matches the whole text exactly; null while no such note exists.
        /// </summary>
        static InventoryNotifierText Note(string text) =>
            UnityEngine.Object.FindObjectsOfType<InventoryNotifierText>().FirstOrDefault(n => n.GetComponent<SpriteText>().Text == text);

        [Fact] // job 12
        public void ToolBoughtWithSilverInTheShopElseTheBankOpens()
        {
            // Both bodies share one data path, so the restart body starts from what the first body
            // left there.
            string dir = Isolated.NewDataPath();
            Isolated.Run(typeof(EconomyTests), nameof(BuyToolBody), dir);
            Isolated.Run(typeof(EconomyTests), nameof(BuyToolAfterRestartBody), dir);
        }

        static void BuyToolBody(string dir)
        {
            StartPastTutorial(dir);
            var tools = GameApi.GetInventoryManager().GetToolManager();
            // Every T001 is removed first, so a single purchase leaves exactly 1.
            tools.RemoveItem("T001", tools.GetItemCount("T001"));
            SetSilver(1000);
            BuyT001InTheShop();
            // From 1000 to 900: the test takes T001's price to be 100 silver.
            Assert.Equal(900, GameApi.GetPlayerStats().GetSilver());
            Assert.Equal(1, tools.GetItemCount("T001"));
            // a note of the gain, after the start's notes (they show one at a time), gone after its time
            InventoryNotifierText note = null;
            Assert.True(Engine.RunUntil(() => (note = Note(Localization.GetText("T001_name") + " added")) != null, 5));
            Assert.InRange(UnityEngine.Object.FindObjectsOfType<InventoryNotifierText>().Length, 1, 4); // the last four notes, no more
            Engine.RunSeconds(5.5f);
            // Relies on UnityEngine.Object converting to false once destroyed, while the reference
            // is still held.
            Assert.False(note);
            // the food tab brings in the food page with its items
            Assert.True(UnityEngine.Object.FindObjectsOfType<UIPanelTab>().First(t => t.name == "foodTab").Tap());
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectsOfType<FoodStoreView>().Any(v => v.viewControls.nameText.Text == Localization.GetText("F0001_name")), 5));
            Assert.Null(Find<ToolsStoreView>());
            Engine.Quit();
        }

        static void BuyToolAfterRestartBody(string dir)
        {
            StartPastTutorial(dir);
            Assert.Equal(900, GameApi.GetPlayerStats().GetSilver());
            Assert.Equal(1, GameApi.GetInventoryManager().GetToolManager().GetItemCount("T001"));

            // 10 silver is under the 100 price, so the purchase is refused: silver and count stay,
            // and the bank opens instead.
            SetSilver(10);
            BuyT001InTheShop();
            Assert.Equal(10, GameApi.GetPlayerStats().GetSilver());
            Assert.Equal(1, GameApi.GetInventoryManager().GetToolManager().GetItemCount("T001"));
            Assert.True(GameApi.GetWindowState().ExistWindow(Bank.PANEL_NAME));
        }

        [Fact] // job 13
        public void FoodRestoresHealthAndABonusRunsOutAfterItsTime() => Isolated.Run(typeof(EconomyTests), nameof(FoodAndBonusBody));

        static void FoodAndBonusBody()
        {
            StartPastTutorial(Isolated.NewDataPath());
            var stats = GameApi.GetPlayerStats();
            // Health is lowered first so the apple's full effect fits; the assert after the use
            // expects the whole effect added.
            stats.AddHealth(-50);
            int health = stats.GetHealth();
            var food = GameApi.GetInventoryManager().GetFoodManager();
            // Counted after adding, so at least one apple is there to use.
            food.AddItem("F0001", 1);
            int apples = food.GetItemCount("F0001");
            FoodData apple = Res.GetStoreResourceManager().GetFoodManager().GetFood("F0001");
            PressHud(HUDPanel.HudButtonType.inventory); // it opens on the bonus page
            Assert.True(Engine.RunUntil(() => Find<BonusInventoryView>() != null, 5));
            Assert.Null(Find<FoodInventoryView>());
            // The inventory's tab is foodsTab, the store's foodTab.
            Assert.True(UnityEngine.Object.FindObjectsOfType<UIPanelTab>().First(t => t.name == "foodsTab").Tap());
            FoodInventoryView view = null;
            Assert.True(Engine.RunUntil(() => (view = UnityEngine.Object.FindObjectsOfType<FoodInventoryView>()
                .FirstOrDefault(v => v.controls.nameText.Text == apple.GetName())) != null, 10));
            Press(view.controls.useButton);
            Press(Find<ConfirmDialog>().controls.useButton);
            // Expected health is the health before plus the value of the apple's food effect.
            Assert.Equal(health + Res.GetEffectsDataManager().GetFoodEffectManager().GetEffect(apple.GetEffect()).GetValue(), stats.GetHealth());
            Assert.Equal(apples - 1, food.GetItemCount("F0001"));

            GameApi.GetInventoryManager().GetBonusManager().AddItem("BON001", 1);
            Assert.True(UnityEngine.Object.FindObjectsOfType<UIPanelTab>().First(t => t.name == "bonusesTab").Tap());
            Assert.Null(Find<FoodInventoryView>());
            // Views without data are skipped before their ids are compared.
            Press(UnityEngine.Object.FindObjectsOfType<BonusInventoryView>().First(v => v.GetData() != null && v.GetData().GetId() == "BON001").controls.useButton);
            Press(Find<ConfirmDialog>().controls.useButton);
            // With one second a frame, 3500 seconds take 3500 frames; the bonus must still hold
            // then, and must end within 200 more, by 3700.
            Engine.FrameTime = 1;
            Engine.RunSeconds(3500); // its time is an hour
            Assert.True(GameApi.GetActiveBonusManager().HasActiveBonus("BON001"));
            Assert.True(Engine.RunUntil(() => !GameApi.GetActiveBonusManager().HasActiveBonus("BON001"), 200));
        }

        [Fact] // job 15
        public void FullCollectionChargedForItsReward() => Isolated.Run(typeof(EconomyTests), nameof(ChargeCollectionBody));

        static void ChargeCollectionBody()
        {
            StartPastTutorial(Isolated.NewDataPath());
            CollectionData collection = Res.GetCollectionDataManager().GetCollectionData("C00001");
            foreach (CollectionElementData e in collection.GetCollectionElementDatas())
                GameApi.GetPlayerCollectionManager().AddCollectionElement(e.GetId(), 1);
            Assert.True(GameApi.GetPlayerCollectionManager().HasAllElementsForCollection("C00001"));
            // The full collection's windows must be gone before the HUD is pressed.
            Assert.True(Engine.RunUntil(() => !GameApi.GetWindowState().ExistWindows(), 10));

            PressHud(HUDPanel.HudButtonType.collections);
            ChargeCollectionFrame frame = UnityEngine.Object.FindObjectsOfType<ChargeCollectionFrame>().First(f => f.GetCollection() == collection);
            // without the charge items the charge opens their info, whose buy pans buy them
            Press(frame.GetChargeButton());
            ChargeElementInfoPanel info = Find<ChargeElementInfoPanel>();
            foreach (ChargeElementInfoView view in new[] { info.controls.view1, info.controls.view2 })
            {
                Press(view.controls.selectView.controls.chargeBuyPanView.controls.buyButton);
                Press(Button(Find<StoreBuyUseDialog>(), "buyButton"));
                Press(Button(Find<StoreBuyUseDialog>(), "closeButton"));
            }
            Assert.Equal(1, GameApi.GetInventoryManager().GetOtherManager().GetItemCount(ChargeCollectionFrame.CHARGE_ITEM_2));
            Press(info.controls.closeButton);
            // Silver taken just before the charge, whose reward adds 200 silver and one BON002.
            int silver = GameApi.GetPlayerStats().GetSilver();
            Press(frame.GetChargeButton());

            // Charging takes the elements, so the collection is no longer full.
            Assert.Equal(1, GameApi.GetPlayerCollectionManager().GetCollectionsCount("C00001"));
            Assert.False(GameApi.GetPlayerCollectionManager().HasAllElementsForCollection("C00001"));
            Assert.Equal(0, GameApi.GetInventoryManager().GetOtherManager().GetItemCount(ChargeCollectionFrame.CHARGE_ITEM_1));
            Assert.Equal(silver + 200, GameApi.GetPlayerStats().GetSilver());
            Assert.Equal(1, GameApi.GetInventoryManager().GetBonusManager().GetItemCount("BON002"));
            Assert.Equal("C00001", GameApi.GetGameState().GetLastChargedCollection());

            Press(UnityEngine.Object.FindObjectOfType<CollectionPanel>().controls.closeButton);
            // The reward panel shows only after the collection panel closes.
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<ChargedCollectionRewardPanel>() != null, 10));
        }

        [Fact] // job 16
        public void StorySetsFilledBySearchesAndChargedToTheEnd() => Isolated.Run(typeof(EconomyTests), nameof(ChargeStorySetBody));

        // runs until the condition holds, the rewards, level-ups and bonuses that pop up put away
        static void PutAwayUntil(Func<bool> done, string what)
        {
            // Each frame taps away rewards and level-ups before checking, so they cannot block the
            // condition; on failure the message lists the open windows.
            Assert.True(Engine.RunUntil(() =>
            {
                GameplayTests.TapRewards();
                foreach (LevelUpPanel p in UnityEngine.Object.FindObjectsOfType<LevelUpPanel>()) Button(p, "okButton").Tap();
                return done();
            }, 30), what + ", windows: " + GameApi.GetWindowState().GetWindowsString());
        }

        // the panel T, once it shows
        static T Await<T>() where T : Component
        {
            T panel = null;
            PutAwayUntil(() => (panel = Find<T>()) != null, typeof(T).Name);
            return panel;
        }

        // a search won in room 4 (what pops up before put away, each listed object tapped), its exit panel closed
        static void WinSearch()
        {
            float quiet = 0;
            // quiet resets to 0 while any window is open and adds deltaTime otherwise, so it
            // passes only after more than 1.5 s without a window in a row.
            PutAwayUntil(() => (quiet = GameApi.GetWindowState().ExistWindows() ? 0 : quiet + Time.deltaTime) > 1.5f, "no window");
            GameApi.GetPlayerStats().AddHealth(100);
            GameplayTests.EnterRoom();
            GameplayTests.FindAll();
            Press(Await<ExitRoomPanel>().controls.closeBigButton);
        }

        // a chapter played: the won searches that its story quests ask complete them; each one's objective panel gives its
        // element, the set made full shows its panel, whose OK opens the set's panel, where its charge item is bought and it is charged
        static void PlayChapter(int chapter)
        {
            // Ids are built as SC0001 to SC0008, so only a one-digit chapter fits this format.
            StoryCollectionData set = Res.GetStoryCollectionManager().GetCollection("SC000" + chapter);
            // One won search for each count of the chapter's first story quest.
            for (int i = GameApi.GetQuestManager().GetQuest("STQ000" + chapter + "_1").GetMaxCounter(); i > 0; i--)
                WinSearch();
            foreach (StoryCollectionElementData e in set.GetElements())
            {
                ObjectivePanel objective = Await<ObjectivePanel>();
                Assert.Contains(e.GetName(), objective.controls.objectiveDescription.Text);
                // The element must not be held before its objective panel's take button.
                Assert.False(GameApi.GetPlayerStoryCollectionManager().Contains(e.GetId()));
                Press(objective.controls.takeButton);
                Assert.True(GameApi.GetPlayerStoryCollectionManager().Contains(e.GetId()));
            }
            Press(Await<FullStoryCollectionPanel>().controls.okButton);

            StoryCollectionPanel panel = Await<StoryCollectionPanel>();
            AssertElementsShown(panel, "Textures/check");
            Press(Button(panel.controls.chargeView.controls.buyChargeFrame, "buyButton"));
            Press(Button(Find<StoreBuyUseDialog>(), "buyButton"));
            Press(Button(Find<StoreBuyUseDialog>(), "closeButton"));
            Press(panel.controls.chargeButton);
            Assert.True(GameApi.GetPlayerStoryCollectionManager().IsCollectedSet(set.GetId()));
            Assert.True(GameApi.GetQuestManager().IsCompleted("CHQ000" + chapter)); // the quest to charge it
            Press(Find<StoryCollectionPanel>().controls.closeButton);
            Assert.Null(Find<StoryCollectionPanel>());
        }

        // the set's panel shows its three elements by name, each marked found (check) or not (cross)
        static void AssertElementsShown(StoryCollectionPanel panel, string mark)
        {
            StoryCollectionData set = Res.GetStoryCollectionManager().GetCollection(panel.GetStoryCollectionId());
            Assert.Equal(set.GetElements().Select(e => e.GetName()), panel.controls.views.Select(v => v.controls.name.Text));
            Assert.All(panel.controls.views, v => Assert.Equal(mark, Icon(v.controls.checkIcon)));
        }

        static void ChargeStorySetBody()
        {
            StartPastTutorial(Isolated.NewDataPath());
            PressHud(HUDPanel.HudButtonType.famehall); // the hall: an element per story set, each tapped where it stands
            // Eight distinct places, one per story set, so a tap at an element's position reaches
            // only that element.
            Assert.Equal(8, UnityEngine.Object.FindObjectsOfType<FamehallElement>().Select(e => e.transform.position).Distinct().Count());
            Engine.Tap(Camera.main.WorldToScreenPoint(UnityEngine.Object.FindObjectsOfType<FamehallElement>().First(e => e.GetSetId() == "SC0001").transform.position));
            Assert.Equal("SC0001", Find<StoryCollectionPanel>().GetStoryCollectionId());
            AssertElementsShown(Find<StoryCollectionPanel>(), "Textures/cross");
            Press(Find<StoryCollectionPanel>().controls.closeButton);
            Press(Find<Famehall>().closeButton);
            // Chapters 1 to 8 match the eight sets counted in the hall.
            for (int chapter = 1; chapter <= 8; chapter++)
                PlayChapter(chapter);
            EndOfStoryMessagePanel end = Await<EndOfStoryMessagePanel>(); // the last set charged: the end of the story, once the windows are put away
            SpriteText text = end.transform.Find("spriteText").GetComponent<SpriteText>();
            UIButton next = Button(end, "closeButton");
            // Three pages of text, each advanced by the close button; after the third, the panel
            // is gone.
            foreach (int i in new[] { 1, 2, 3 })
            {
                Assert.Equal(Localization.GetText("end_of_story_message_panel_text_" + i), text.Text);
                Press(next);
            }
            Assert.Null(Find<EndOfStoryMessagePanel>());
            Assert.NotNull(Find<SettingsPanel>()); // then the settings, where the story restarts
        }

        [Fact] // job 20
        public void DailyBonusOfDayOneThenDayTwoTheNextDay() => Isolated.Run(typeof(EconomyTests), nameof(DailyBonusBody));

        // the daily bonus shows in a hallway (once the achievement rewards that pop up there are taken); its close button takes it
        static void TakeDailyBonus(int day)
        {
            DailyBonusPanel panel = null;
            Assert.True(Engine.RunUntil(() =>
            {
                foreach (AchievmentRankRewardPanel p in UnityEngine.Object.FindObjectsOfType<AchievmentRankRewardPanel>()) Button(p, "getRewardButton").Tap();
                return (panel = UnityEngine.Object.FindObjectOfType<DailyBonusPanel>()) != null;
            }, 60));
            int silver = GameApi.GetPlayerStats().GetSilver();
            Press(panel.closeButton);
            // The day's bonus count is the silver expected, and it also forms the note's text.
            int count = Res.GetDailyBonusManager().GetDailyBonusData(day).GetCount();
            Assert.Equal(silver + count, GameApi.GetPlayerStats().GetSilver());
            // The note must show within 1 of the bonus being taken.
            Assert.True(Engine.RunUntil(() => Note(count + " silver added") != null, 1));
            Assert.Equal(day, SaveManager.GetInt("DAILY_BONUS_DAY", 0));
        }

        static void DailyBonusBody()
        {
            StartPastTutorial(Isolated.NewDataPath());
            ObjectUtils.LoadLevel("hallway_1");
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "hallway_1", 20));
            TakeDailyBonus(1);
            // The stored date moved back a day, so the next hallway counts as the next day; it is
            // written with DateTime.ToString in the current culture.
            SaveManager.SetString("DAILY_BONUS_DATE", DateTime.Now.AddDays(-1).ToString(), true); // a day later
            TakeDailyBonus(2);
        }

        [Fact] // job 21
        public void HourBonusTakenOnceItsHourHasPassed() => Isolated.Run(typeof(EconomyTests), nameof(HourBonusBody));

        static void HourBonusBody()
        {
            StartPastTutorial(Isolated.NewDataPath());
            HourBonusNotifier notifier = Singleton<HourBonusNotifier>.GetSingleton(false);
            Assert.False(notifier.silverBonusButton.Tap()); // not before its hour; the timer button shows the time left
            Press(notifier.timerBonusButton);
            Assert.Equal("59", Find<HourBonusTimerPanel>().timerText2.Text);
            Press(Button(Find<HourBonusTimerPanel>(), "closeButton"));
            Engine.FrameTime = 1;
            // With one second a frame, 3601 frames pass one second beyond the hour.
            Engine.RunSeconds(3601);
            int silver = GameApi.GetPlayerStats().GetSilver();
            Press(notifier.silverBonusButton);
            Press(Button(UnityEngine.Object.FindObjectOfType<HourBonusPanel>(), "takeButton"));
            // The hour bonus is 250 silver.
            Assert.Equal(silver + 250, GameApi.GetPlayerStats().GetSilver());
        }

        // job 23 with the server stand-in (its bank bonus and discount periods), in the network tests' collection (UNITY_HOST_MAP)
        [Collection("network")]
        public class Online
        {
            /// <summary>
            /// The enclosing class is in xUnit's network collection, whose tests never run in
            /// parallel with each other, so they do not overlap on the server or UNITY_HOST_MAP.
            /// </summary>
            [Fact] // job 23: the server in its default discount period, out of a bank bonus's
            public void FirstPurchaseBonusAtLevelFiveThenTheDiscountAtLevelSix() => NetworkTests.WithServer(true, map =>
            {
                // Both bodies share this data path; the second sees the 48-hour start date that
                // the first one saves.
                string dir = Isolated.NewDataPath();
                Isolated.Run(typeof(Online), nameof(FirstPurchaseBonusBody), dir);
                Isolated.Run(typeof(Online), nameof(DiscountBody), dir);
            }, "--bank-bonus", "-10,-9");

            // the player gains exp (each level-up panel put away) up to the level
            static void LevelUp(int level)
            {
                // 100 exp a pass until the level is reached; each pass's level-up panels are
                // closed so none piles up.
                while (GameApi.GetPlayerStats().GetLevel() < level)
                {
                    GameApi.GetPlayerStats().AddExp(100, false);
                    foreach (LevelUpPanel p in UnityEngine.Object.FindObjectsOfType<LevelUpPanel>()) Press(Button(p, "okButton"));
                }
            }

            // the player walks through the doors to the hallway (from a hallway, its door to the map first), taking what pops up on the way,
            // and stays until the panel T comes there (null if it doesn't)
            static T Walk<T>(int hallway) where T : Component
            {
                void TakePopUps()
                {
                    foreach (AchievmentRankRewardPanel p in UnityEngine.Object.FindObjectsOfType<AchievmentRankRewardPanel>()) Button(p, "getRewardButton").Tap();
                    foreach (DailyBonusPanel p in UnityEngine.Object.FindObjectsOfType<DailyBonusPanel>()) p.closeButton.Tap();
                }
                // From a hallway, the path first goes through exit 15 and then to the target; from
                // elsewhere, straight to the target.
                foreach (int to in Application.loadedLevelName.StartsWith("hallway") ? new[] { 15, hallway } : new[] { hallway })
                {
                    float quiet = 0; // what pops up a little after (a purchase's achievement) taken too
                    Assert.True(Engine.RunUntil(() =>
                    {
                        TakePopUps();
                        // Ready only after more than 1 s in a row with no window and no loading
                        // panel, so late pop-ups are taken before the exit is tapped.
                        return (quiet = GameApi.GetWindowState().ExistWindows() || Find<LoadLevelPanel>() != null ? 0 : quiet + Time.deltaTime) > 1f;
                    }, 10));
                    TapPinch(GameObject.Find("ExitMarker" + to));
                    Assert.True(Engine.RunUntil(() => Application.loadedLevelName == Res.GetLocationManager().GetScene(to) && Find<LoadLevelPanel>() == null, 20));
                }
                // The result is ignored, so a panel that never comes gives null instead of a
                // failure; the once-a-day checks rely on that.
                Engine.RunUntil(() => { TakePopUps(); return Find<T>() != null; }, 20);
                return Find<T>();
            }

            static UIButton BuyButton(string pack) => Button(UnityEngine.Object.FindObjectsOfType<NetBankDollarView>().First(v => v.ID == pack), "buyButton");

            // the bank's packs' signs: the discount label only on the pack marked discount (gold_3) in a discount, the flags only on the
            // packs marked best choice (gold_3, silver_3) and most popular (gold_2, silver_2), "+ N" on every pack in a bank bonus
            static void AssertSigns(bool discount, bool bankBonus)
            {
                // Six packs, counting dollar and coin views together.
                BankView[] packs = UnityEngine.Object.FindObjectsOfType<BankView>().Where(v => v is NetBankDollarView || v is NetBankCoinView).ToArray();
                Assert.Equal(6, packs.Length);
                foreach (BankView v in packs)
                {
                    Func<string, bool> shown = sign => v.transform.Find(sign).gameObject.activeInHierarchy;
                    Assert.Equal(discount && v.ID == "gold_3", shown("stockLabel"));
                    // The _3 suffix covers gold_3 and silver_3, and _2 covers gold_2 and silver_2.
                    Assert.Equal(v.ID.EndsWith("_3"), shown("flagBest"));
                    Assert.Equal(v.ID.EndsWith("_2"), shown("flagPopular"));
                    Assert.Equal(bankBonus, shown("stockBonus"));
                }
            }

            static void FirstPurchaseBonusBody(string dir)
            {
                StartPastTutorial(dir);
                FirstPurchaseBonusController bonus = Singleton<FirstPurchaseBonusController>.GetSingleton(false);
                Assert.False(bonus.FirstPurchaseBonusIsValid());

                // level 5 in a hallway: the first-purchase bonus starts, its panel and its icon; the panel's button opens the bank, where an unpaid purchase gives nothing
                LevelUp(5);
                FirstPurchaseBonusPanel panel = Walk<FirstPurchaseBonusPanel>(1);
                Assert.NotNull(panel);
                Assert.True(Find<FirstPurchaseBonusNotifier>().IsVisible());
                Assert.True(bonus.FirstPurchaseBonusIsValid());
                Press(Button(panel, "getNowButton"));
                AssertSigns(false, false); // no discount before level 6
                int food = GameApi.GetInventoryManager().GetFoodManager().GetItemCount("F0002"), gold = GameApi.GetPlayerStats().GetGold();
                Press(BuyButton("gold_1"));
                Engine.RunFrames(5);
                Assert.Equal(food, GameApi.GetInventoryManager().GetFoodManager().GetItemCount("F0002"));
                Assert.Equal(gold, GameApi.GetPlayerStats().GetGold());
                Press(Find<NetBank>().closeButton);

                // Written in DateTime.ToString's current-culture form, 48 hours back, so the next
                // run finds the bonus over.
                SaveManager.SetString("FIRST_PURCHASE_BONUS_START_DATE", DateTime.Now.AddHours(-48).ToString()); // its 48 hours passed
                Engine.Quit();
            }

            static void DiscountBody(string dir)
            {
                StartPastTutorial(dir);
                Assert.False(Singleton<FirstPurchaseBonusController>.GetSingleton(false).FirstPurchaseBonusIsValid());

                // level 6 in a hallway: the server's discount (not the bank bonus), its icon and its panel
                LevelUp(6);
                DiscountPanel panel = Walk<DiscountPanel>(2);
                Assert.NotNull(panel);
                Assert.True(Find<DiscountNotifierPanel>().IsVisible());
                Assert.False(Find<BankBonusNotifier>().IsVisible());
                Press(Button(panel, "closeButton"));

                // the icon opens the bank, its pack on discount: a paid purchase gives twice its gold
                Press(Button(Find<DiscountNotifierPanel>(), "btnAction"));
                DollarStoreItem pack = (DollarStoreItem)Singleton<GameStoreManager>.GetSingleton(false).GetDataById("gold_3");
                AssertSigns(true, false);
                int gold = GameApi.GetPlayerStats().GetGold(), silver = GameApi.GetPlayerStats().GetSilver();
                OnePF.OpenIAB.SetNextPurchaseResult(true); // the billing stand-in answers unpaid unless the test makes it pay
                Press(BuyButton("gold_3"));
                Engine.RunFrames(5);
                // Twice gold_3's total count in a discount.
                Assert.Equal(gold + 2 * pack.GetTotalCount(), GameApi.GetPlayerStats().GetGold());
                Assert.Equal(silver, GameApi.GetPlayerStats().GetSilver()); // out of a bank bonus, no bonus silver
                Press(Find<NetBank>().closeButton);

                // its panel once a day: the next hallway shows only the icon
                Assert.Null(Walk<DiscountPanel>(1));
                Assert.True(Find<DiscountNotifierPanel>().IsVisible());
            }

            [Fact] // job 23: the server in a bank bonus's period and no discount's
            public void BankBonusOutsideADiscount() => NetworkTests.WithServer(true,
                map => Isolated.Run(typeof(Online), nameof(BankBonusBody), Isolated.NewDataPath()), "--discount", "-3,-2", "--bank-bonus", "-1,1");

            static void BankBonusBody(string dir)
            {
                StartPastTutorial(dir);
                // the first-purchase bonus, ended by a paid purchase, which gives its food
                LevelUp(5);
                Press(Button(Walk<FirstPurchaseBonusPanel>(1), "getNowButton"));
                int food = GameApi.GetInventoryManager().GetFoodManager().GetItemCount("F0002");
                OnePF.OpenIAB.SetNextPurchaseResult(true);
                Press(BuyButton("gold_1"));
                Engine.RunFrames(5);
                // The paid first purchase adds 7 F0002.
                Assert.Equal(food + 7, GameApi.GetInventoryManager().GetFoodManager().GetItemCount("F0002"));
                Assert.False(Singleton<FirstPurchaseBonusController>.GetSingleton(false).FirstPurchaseBonusIsValid());
                Press(Find<NetBank>().closeButton);

                // level 6 in a hallway: the bank bonus's icon and its panel, once a day
                LevelUp(6);
                BankBonusPanel panel = Walk<BankBonusPanel>(2);
                Assert.NotNull(panel);
                Assert.True(Find<BankBonusNotifier>().IsVisible());
                Assert.False(Find<DiscountNotifierPanel>().IsVisible());
                // its button opens the bank, each pack showing its bonus: a paid purchase gives the bonus silver beside the gold
                Press(Button(panel, "getNowButton"));
                AssertSigns(false, true);
                NetBankDollarView view = UnityEngine.Object.FindObjectsOfType<NetBankDollarView>().First(v => v.ID == "gold_1");
                Assert.Equal("+ 100", view.transform.Find("stockBonus").GetComponent<SpriteText>().Text);
                int gold = GameApi.GetPlayerStats().GetGold(), silver = GameApi.GetPlayerStats().GetSilver();
                OnePF.OpenIAB.SetNextPurchaseResult(true);
                Press(BuyButton("gold_1"));
                Engine.RunFrames(5);
                // gold_1 gives 10 gold, plus the 100 silver shown on its "+ 100" label.
                Assert.Equal(gold + 10, GameApi.GetPlayerStats().GetGold());
                Assert.Equal(silver + 100, GameApi.GetPlayerStats().GetSilver());
                Press(Find<NetBank>().closeButton);
                // The panel shows only once a day, so the next hallway has just the icon.
                Assert.Null(Walk<BankBonusPanel>(1));
                Assert.True(Find<BankBonusNotifier>().IsVisible());
            }
        }

        [Fact] // job 25
        public void AvatarPicked() => Isolated.Run(typeof(EconomyTests), nameof(AvatarBody));

        static void AvatarBody()
        {
            StartPastTutorial(Isolated.NewDataPath());
            Engine.Tap(Camera.main.WorldToScreenPoint(Find<HUDAvatar>().transform.position)); // the HUD's picture
            AvatarPanel panel = UnityEngine.Object.FindObjectOfType<AvatarPanel>();
            Press(panel.elements.First(e => e.GetAvatarId() == 2).GetComponent<UIButton>());
            Press(panel.acceptButton);
            Assert.Equal(2, GameApi.GetPlayerStats().GetAvatar());
        }
    }
}
