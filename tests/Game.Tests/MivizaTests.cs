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

            // the hallways entered again and again, 9 times in all: the banner shows each time; from the 5th on, every 3rd
            // (commerce_data) asks the ad of AppLovin, which fails, and the next the promo interstitial, which the player closes
            var log = new ThreadLog();
            System.IO.TextWriter stdout = System.Console.Out;
            System.Console.SetOut(log);
            for (int entry = 2; entry <= 9; entry++)
            {
                string hallway = "hallway_" + new[] { 1, 2, 3, 5, 8 }[entry % 5];
                Assert.True(Engine.RunUntil(() => // the walks' achievement taken, as its button takes it
                {
                    foreach (AchievmentRankRewardPanel p in Object.FindObjectsOfType<AchievmentRankRewardPanel>()) Play.Button(p, "getRewardButton").Tap();
                    return !GameApi.GetWindowState().ExistWindows() && Play.Find<LoadLevelPanel>() == null;
                }, 5));
                ObjectUtils.LoadLevel(hallway);
                Assert.True(Engine.RunUntil(() => Application.loadedLevelName == hallway && Play.Find<LoadLevelPanel>() == null, 20));
                Assert.True(Engine.RunUntil(() => Play.Find<MIVIZA.ZenvaRo.TranslateSample>() != null, 2), "static banner, entry " + entry);
                MIVIZA.Promo.BannerObject interstitial = Object.FindObjectsOfType<MIVIZA.Promo.BannerObject>().FirstOrDefault(b => !b.GetComponent<MIVIZA.ZenvaRo.TranslateSample>());
                Assert.Equal(entry == 6 || entry == 9, interstitial != null);
                if (interstitial) interstitial.transform.Find("CloseUI(Clone)").GetComponent<UnityEngine.UI.Button>().onClick.Invoke(); // its close
            }
            System.Console.SetOut(stdout);
            string[] lines = log.ToString().Split('\n');
            Assert.Equal(2, lines.Count(l => l.StartsWith("AppLovin: interstutial is not loaded")));
            Assert.DoesNotContain(lines, l => l.StartsWith("Exception"));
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

        // the log lines that this test's own thread writes (other tests run beside it)
        class ThreadLog : System.IO.StringWriter
        {
            readonly int thread = System.Environment.CurrentManagedThreadId;
            public override void Write(char value) { if (System.Environment.CurrentManagedThreadId == thread) base.Write(value); }
            public override void Write(string value) { if (System.Environment.CurrentManagedThreadId == thread) base.Write(value); }
            public override void Write(char[] buffer, int index, int count) { if (System.Environment.CurrentManagedThreadId == thread) base.Write(buffer, index, count); }
        }

        [Fact] // job 29
        public void TrialWindowStaysWhenTheFullVersionIsNotPaid() => Isolated.Run(typeof(MivizaTests), nameof(TrialWindowStaysWhenTheFullVersionIsNotPaidBody));

        static void TrialWindowStaysWhenTheFullVersionIsNotPaidBody()
        {
            StartGame();
            Assert.True(MIVIZA_API.StoreIsTrial);
            while (!MIVIZA_API.StoreReturnTrialPeriod) MIVIZA_API.StoreAddTrialStep(); // the trial's starts spent

            // what TrialHandler.LicenseStep opens, and its purchase button pressed
            TrialWindow window = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Panels/TrialWindow"))).GetComponent<TrialWindow>();
            Assert.True(window.button.Tap());
            Engine.RunFrames(5);

            Assert.True(window);
            Assert.True(MIVIZA_API.StoreIsTrial);
        }
    }
}
