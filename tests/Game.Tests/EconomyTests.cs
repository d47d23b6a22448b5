// Store, inventory, collections, story sets, bonuses and the HUD (issue 9): jobs 12, 13, 15, 16, 20, 21, 23, 25.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;
using Xunit;
using GameApi = Veltafen.Game;

namespace Game.Tests
{
    public class EconomyTests
    {
        static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "economy-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // from scene 0 to the map, the tutorial put away
        static void StartGame(string dir)
        {
            Engine.Reset(dir);
            Host.Scenes.Install();
            Engine.LoadScene("PreInit");
            Assert.True(Engine.RunUntil(() => Singleton<GameController>.GetSingleton(false)
                && Singleton<GameController>.GetSingleton(false).IsTutorialHandled(), 60));
            GameApi.GetManualManager().SkipManual();
            foreach (LearningPanel p in UnityEngine.Object.FindObjectsOfType<LearningPanel>()) p.Hide(null);
            foreach (InputNameDialog d in UnityEngine.Object.FindObjectsOfType<InputNameDialog>()) d.Hide(null);
            Assert.True(Engine.RunUntil(() => !GameApi.GetWindowState().ExistWindows(), 10));
        }

        // a control of a panel: the child named after its field
        static UIButton Button(Component panel, string field)
        {
            return panel.GetComponentsInChildren<UIButton>(true).First(b => b.name == field);
        }

        static void Press(UIButton button)
        {
            Assert.True(button.Tap());
            Engine.Step();
        }

        static void SetSilver(int silver)
        {
            GameApi.GetPlayerStats().AddSilver(silver - GameApi.GetPlayerStats().GetSilver());
        }

        static void BuyT001InTheShop()
        {
            Shop.Create(OpenedTabType.Tools);
            string name = Localization.GetText("T001_name");
            ToolsStoreView view = null;
            Assert.True(Engine.RunUntil(() => (view = UnityEngine.Object.FindObjectsOfType<ToolsStoreView>()
                .FirstOrDefault(v => v.controls.nameText.Text == name)) != null, 10));
            Press(view.controls.buyButton);
            StoreBuyUseDialog dialog = UnityEngine.Object.FindObjectOfType<StoreBuyUseDialog>();
            Assert.NotNull(dialog);
            Press(Button(dialog, "buyButton"));
        }

        [Fact] // job 12
        public void ToolBoughtWithSilverInTheShopElseTheBankOpens()
        {
            string dir = TempDir();
            StartGame(dir);
            SetSilver(1000);
            int tools = GameApi.GetInventoryManager().GetToolManager().GetItemCount("T001");

            BuyT001InTheShop();
            Assert.Equal(900, GameApi.GetPlayerStats().GetSilver());
            Assert.Equal(tools + 1, GameApi.GetInventoryManager().GetToolManager().GetItemCount("T001"));

            Engine.Quit();
            StartGame(dir);
            Assert.Equal(900, GameApi.GetPlayerStats().GetSilver());
            Assert.Equal(tools + 1, GameApi.GetInventoryManager().GetToolManager().GetItemCount("T001"));

            SetSilver(10);
            BuyT001InTheShop();
            Assert.Equal(10, GameApi.GetPlayerStats().GetSilver());
            Assert.True(GameApi.GetWindowState().ExistWindow(Bank.PANEL_NAME));
        }

        [Fact] // job 13
        public void FoodRestoresHealthAndABonusRunsOutAfterItsTime()
        {
            StartGame(TempDir());
            PlayerStats stats = GameApi.GetPlayerStats();
            stats.AddHealth(-50);
            int health = stats.GetHealth();
            GameApi.GetInventoryManager().GetFoodManager().AddItem("F0001", 1);
            new InventoryFoodUseTransaction().Transaction(GameApi.GetInventoryManager().GetFoodManager().GetItem("F0001"));
            Press(Button(UnityEngine.Object.FindObjectOfType<ConfirmDialog>(), "applyButton"));
            IEffectData<FoodEffect> effect = Res.GetEffectsDataManager().GetFoodEffectManager()
                .GetEffect(Res.GetStoreResourceManager().GetFoodManager().GetFood("F0001").GetEffect());
            Assert.Equal(health + effect.GetValue(), stats.GetHealth());
            Assert.Equal(0, GameApi.GetInventoryManager().GetFoodManager().GetItemCount("F0001"));
            Assert.True(Engine.RunUntil(() => !GameApi.GetWindowState().ExistWindows(), 10));

            GameApi.GetInventoryManager().GetBonusManager().AddItem("BON001", 1);
            new InventoryBonusUseTransaction().Transaction(GameApi.GetInventoryManager().GetBonusManager().GetItem("BON001"));
            Press(Button(UnityEngine.Object.FindObjectOfType<ConfirmDialog>(), "applyButton"));
            Assert.True(GameApi.GetActiveBonusManager().HasActiveBonus("BON001"));
            Assert.True(Engine.RunUntil(() => !GameApi.GetActiveBonusManager().HasActiveBonus("BON001"), 60 * 60 * 24));
        }

        [Fact] // job 15
        public void FullCollectionChargedForItsReward()
        {
            StartGame(TempDir());
            CollectionData collection = Res.GetCollectionDataManager().GetCollectionData("C00001");
            foreach (CollectionElementData e in collection.GetCollectionElementDatas())
                GameApi.GetPlayerCollectionManager().AddCollectionElement(e.GetId(), 1);
            Assert.True(GameApi.GetPlayerCollectionManager().HasAllElementsForCollection("C00001"));
            GameApi.GetInventoryManager().GetOtherManager().AddItem(ChargeCollectionFrame.CHARGE_ITEM_1, 1);
            GameApi.GetInventoryManager().GetOtherManager().AddItem(ChargeCollectionFrame.CHARGE_ITEM_2, 1);
            Assert.True(Engine.RunUntil(() => !GameApi.GetWindowState().ExistWindows(), 10));
            int silver = GameApi.GetPlayerStats().GetSilver();

            CollectionPanel.Create();
            Engine.Step();
            ChargeCollectionFrame frame = UnityEngine.Object.FindObjectsOfType<ChargeCollectionFrame>().First(f => f.GetCollection() == collection);
            Press(frame.GetChargeButton());

            Assert.Equal(1, GameApi.GetPlayerCollectionManager().GetCollectionsCount("C00001"));
            Assert.False(GameApi.GetPlayerCollectionManager().HasAllElementsForCollection("C00001"));
            Assert.Equal(0, GameApi.GetInventoryManager().GetOtherManager().GetItemCount(ChargeCollectionFrame.CHARGE_ITEM_1));
            Assert.Equal(silver + 200, GameApi.GetPlayerStats().GetSilver());
            Assert.Equal(1, GameApi.GetInventoryManager().GetBonusManager().GetItemCount("BON002"));
            Assert.Equal("C00001", GameApi.GetGameState().GetLastChargedCollection());

            Press(UnityEngine.Object.FindObjectOfType<CollectionPanel>().controls.closeButton);
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<ChargedCollectionRewardPanel>() != null, 10));
        }

        [Fact] // job 16
        public void FullStorySetChargedInTheFameHall()
        {
            StartGame(TempDir());
            StoryCollectionData set = Res.GetStoryCollectionManager().GetCollection("SC0001");
            foreach (StoryCollectionElementData e in set.GetElements())
                GameApi.GetPlayerStoryCollectionManager().AddElement(e.GetId());
            GameApi.GetInventoryManager().GetOtherManager().AddItem(set.GetChargeItem().GetId(), 1);

            StoryCollectionPanel.Create("SC0001");
            StoryCollectionPanel panel = UnityEngine.Object.FindObjectOfType<StoryCollectionPanel>();
            Press(panel.controls.chargeButton);

            Assert.True(GameApi.GetPlayerStoryCollectionManager().IsCollectedSet("SC0001"));
        }

        [Fact] // job 20
        public void DailyBonusOfDayOneThenDayTwoTheNextDay()
        {
            string dir = TempDir();
            StartGame(dir);
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<DailyBonusPanel>() != null, 30));
            int silver = GameApi.GetPlayerStats().GetSilver();
            Press(Button(UnityEngine.Object.FindObjectOfType<DailyBonusPanel>(), "takeButton"));
            Assert.True(GameApi.GetPlayerStats().GetSilver() > silver);
            Assert.Equal(1, SaveManager.GetInt("DAILY_BONUS_DAY", 0));

            SaveManager.SetString("DAILY_BONUS_DATE", DateTime.Now.AddDays(-1).ToString(), true);
            Engine.Quit();
            StartGame(dir);
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<DailyBonusPanel>() != null, 30));
            Press(Button(UnityEngine.Object.FindObjectOfType<DailyBonusPanel>(), "takeButton"));
            Assert.Equal(2, SaveManager.GetInt("DAILY_BONUS_DAY", 0));
        }

        [Fact] // job 21
        public void HourBonusTakenOnceItsHourHasPassed()
        {
            StartGame(TempDir());
            HourBonusNotifier notifier = Singleton<HourBonusNotifier>.GetSingleton(false);
            Assert.NotNull(notifier);
            Engine.RunSeconds(3601);
            int silver = GameApi.GetPlayerStats().GetSilver();
            Press(notifier.silverBonusButton);
            HourBonusPanel panel = UnityEngine.Object.FindObjectOfType<HourBonusPanel>();
            Assert.NotNull(panel);
            Press(Button(panel, "takeButton"));
            Assert.True(GameApi.GetPlayerStats().GetSilver() > silver);
        }

        [Fact] // job 23
        public void ValidFirstPurchaseBonusGivesItsGiftWithAPurchase()
        {
            StartGame(TempDir());
            FirstPurchaseBonusController controller = Singleton<FirstPurchaseBonusController>.GetSingleton(false);
            Assert.NotNull(controller);
            Assert.True(controller.FirstPurchaseBonusIsValid());
            int gold = GameApi.GetPlayerStats().GetGold();
            // the billing stand-in answers unpaid unless a test makes the purchase succeed
            MIVIZA_API.buyProduct(Res.GetBankProductDataManager().GetProducts()[0].GetStoreId());
            Engine.RunSeconds(1);
            Assert.True(GameApi.GetPlayerStats().GetGold() > gold);
            Assert.False(controller.FirstPurchaseBonusIsValid());
        }

        [Fact] // job 25
        public void AvatarPicked()
        {
            StartGame(TempDir());
            AvatarPanel.Create();
            AvatarPanel panel = UnityEngine.Object.FindObjectOfType<AvatarPanel>();
            panel.SelectElement(2);
            Press(panel.acceptButton);
            Assert.Equal(2, GameApi.GetPlayerStats().GetAvatarId());
        }
    }
}
