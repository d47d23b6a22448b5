// The MIVIZA framework (issue 7): bank purchase through the store module (job 22), Facebook post (job 27),
// an interstitial ad (job 28), the trial window (job 29). Billing, ads and sign-in are the SDK stand-ins.
using System.Linq;
using MIVIZA;
using UnityEngine;
using Veltafen;
using Veltafen.Quests;
using Xunit;
using GameApi = Veltafen.Game;

namespace Game.Tests
{
    public class MivizaTests
    {
        // the game from scene 0 until it is created (GameController waits on MIVIZA_API.IsInitAsset)
        static void StartGame()
        {
            Engine.Reset(Isolated.NewDataPath());
            Host.Scenes.Install();
            Engine.LoadScene("PreInit");
            Assert.True(Engine.RunUntil(() => Singleton<GameController>.GetSingleton(false)
                && Singleton<GameController>.GetSingleton(false).GameInitialized, 60));
            Assert.True(MIVIZA_API.IsInitAsset);
        }

        [Fact] // job 22
        public void GoldPackIsGivenOnlyWhenThePurchaseIsPaid() => Isolated.Run(typeof(MivizaTests), nameof(GoldPackIsGivenOnlyWhenThePurchaseIsPaidBody));

        static void GoldPackIsGivenOnlyWhenThePurchaseIsPaidBody()
        {
            Play.StartPastTutorial(Isolated.NewDataPath());
            Assert.True(Engine.RunUntil(() => Singleton<GameStoreManager>.GetSingleton(false).GetProducts() != null, 5));
            Play.Press(HUDPanel.GetSingleton().playerInfo.addButtons.addGold); // the HUD's "+" by the gold opens the bank
            // a view per product: the gold and silver packs, the offer pack
            Assert.Equal(new[] { "gold_1", "gold_2", "gold_3", "offer_1", "silver_1", "silver_2", "silver_3" },
                Object.FindObjectsOfType<BankView>().Where(v => v.gameObject.activeInHierarchy).Select(v => v.ID).OrderBy(id => id));
            BankView view = Object.FindObjectsOfType<NetBankDollarView>().First(v => v.ID == "gold_1");
            DollarStoreItem pack = (DollarStoreItem)Singleton<GameStoreManager>.GetSingleton(false).GetDataById(view.ID);
            int gold = GameApi.GetPlayerStats().GetGold();

            Play.Press(Play.Button(view, "buyButton")); // OpenIAB answers unpaid
            Engine.RunFrames(5);
            Assert.Equal(gold, GameApi.GetPlayerStats().GetGold());

            OnePF.OpenIAB.SetNextPurchaseResult(true);
            Play.Press(Play.Button(view, "buyButton"));
            Engine.RunFrames(5);
            Assert.Equal(gold + pack.GetTotalCount(), GameApi.GetPlayerStats().GetGold());
        }

        [Fact] // job 27
        public void FacebookPostIsRefusedAndChangesNothing() => Isolated.Run(typeof(MivizaTests), nameof(FacebookPostIsRefusedAndChangesNothingBody));

        static void FacebookPostIsRefusedAndChangesNothingBody()
        {
            StartGame();
            Quest quest = GameApi.GetQuestManager().GetQuest("MQ00010");
            QuestStatus status = quest.GetState().GetStatus();

            Singleton<FacebookController>.GetSingleton(true).PostMessageWithKey("My level in Sherlock Holmes", "level_up");
            Engine.RunFrames(10); // the login is refused, so the post never goes out

            Assert.Equal(status, quest.GetState().GetStatus());
            Assert.False(UnityEngine.Object.FindObjectOfType<SocialNetworkController>().IsLogin(MIVIZA.SocialNetwork.SOCIAL_NETWORK_SYSTEM.FACEBOOK));
        }

        [Fact] // job 28
        public void InterstitialReportsNotShown() => Isolated.Run(typeof(MivizaTests), nameof(InterstitialReportsNotShownBody));

        static void InterstitialReportsNotShownBody()
        {
            // a hallway loaded from the map: the settings' scene actions show the promo banner (and count towards an ad)
            Play.StartPastTutorial(Isolated.NewDataPath());
            Assert.Null(Object.FindObjectOfType<MIVIZA.Promo.BannerObject>());
            ObjectUtils.LoadLevel("hallway_1");
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "hallway_1", 20));
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<MIVIZA.Promo.BannerObject>() != null, 2));
            Assert.True(Object.FindObjectOfType<MIVIZA.Promo.BannerObject>().ActiveButton);
            MIVIZA_API.hidePromoStatic();

            bool? shown = null;
            MIVIZA_API.showCommerceInterstutial(COMMERCE_SYSTEM.APP_LOVIN, result => shown = result);
            Engine.RunFrames(5);
            Assert.False(shown.Value);

            // the game's own promo banner (MIVIZA/Promotion/promo_data) comes up, static then interstitial; pressing it opens its URL and spends it
            MIVIZA_API.showPromoStatic();
            Assert.True(Object.FindObjectOfType<MIVIZA.Promo.BannerObject>().ActiveButton); // up (active) and pressable
            MIVIZA_API.hidePromoStatic();
            Assert.Equal(3, MIVIZA_API.PromoInterstutialStep);
            MIVIZA_API.showPromoInterstutial();
            MIVIZA.Promo.BannerObject banner = Object.FindObjectOfType<MIVIZA.Promo.BannerObject>();
            banner.button.onClick.Invoke();
            Engine.Step();
            Assert.False(banner);
            Assert.Equal(-1, MIVIZA_API.PromoInterstutialStep);
        }

        // the WP8 build, as the editor's build settings (CrSettings) choose it
        static void WP8Build() => ((CrSettings)typeof(CrSettings).GetProperty("Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .GetValue(null)).SetPlatformIndex((int)Veltafen.PLATFORM.WP8);

        // the WP8 build from scene 0 to the map, where TrialHandler takes the start's trial step
        static void StartWP8(string dir)
        {
            WP8Build();
            Play.StartGame(dir);
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "map_FirstFloor" && Object.FindObjectOfType<TrialHandler>(), 20));
            Engine.Step();
        }

        [Fact] // job 29
        public void TrialWindowStaysWhenTheFullVersionIsNotPaid()
        {
            string dir = Isolated.NewDataPath();
            for (int left = 2; left >= -1; left--) // the trial's starts (StoreSettings: 3), each a step
                Isolated.Run(typeof(MivizaTests), nameof(TrialStartBody), dir, left);
            Isolated.Run(typeof(MivizaTests), nameof(TrialWindowStaysWhenTheFullVersionIsNotPaidBody), dir);
        }

        static void TrialStartBody(string dir, int left)
        {
            StartWP8(dir);
            Assert.Equal(left, PlayerPrefs.GetInt("STORE_TRIAL"));
            Assert.Null(Object.FindObjectOfType<TrialWindow>());
            Engine.Quit();
        }

        static void TrialWindowStaysWhenTheFullVersionIsNotPaidBody(string dir)
        {
            StartWP8(dir); // past the period: the window opens
            Assert.True(MIVIZA_API.StoreIsTrial);
            TrialWindow window = Object.FindObjectOfType<TrialWindow>();
            Assert.NotNull(window);
            Assert.True(window.button.Tap()); // the purchase answers unpaid
            Engine.RunFrames(5);

            Assert.True(window);
            Assert.True(MIVIZA_API.StoreIsTrial);
        }
    }
}
