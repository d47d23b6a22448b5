// The MIVIZA framework: bank purchase through the store module (job 22), Facebook post (job 27),
// an interstitial ad (job 28), the trial window (job 29). Billing, ads and sign-in are the SDK stand-ins.
using System.Linq;
using MIVIZA;
using UnityEngine;
using Veltafen;
using Veltafen.PlayerAPI;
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
            // Waits until the controller exists and is initialized, up to the limit given.
            Assert.True(Engine.RunUntil(() => Singleton<GameController>.GetSingleton(false)
                && Singleton<GameController>.GetSingleton(false).GameInitialized, 60));
            Assert.True(MIVIZA_API.IsInitAsset);
        }

        [Fact] // job 22
        public void GoldPackIsGivenOnlyWhenThePurchaseIsPaid() => Isolated.Run(typeof(MivizaTests), nameof(GoldPackIsGivenOnlyWhenThePurchaseIsPaidBody));

        static void GoldPackIsGivenOnlyWhenThePurchaseIsPaidBody()
        {
            Play.StartPastTutorial(Isolated.NewDataPath());
            // The bank is opened only once the store holds its products.
            Assert.True(Engine.RunUntil(() => Singleton<GameStoreManager>.GetSingleton(false).GetProducts() != null, 5));
            Play.Press(HUDPanel.GetSingleton().playerInfo.addButtons.addGold); // the HUD's "+" by the gold opens the bank
            // a view per product: the gold and silver packs, the offer pack
            Assert.Equal(new[] { "gold_1", "gold_2", "gold_3", "offer_1", "silver_1", "silver_2", "silver_3" },
                Object.FindObjectsOfType<BankView>().Where(v => v.gameObject.activeInHierarchy).Select(v => v.ID).OrderBy(id => id));
            Assert.Equal(OfferName, Play.Find<NetBankOfferView>().transform.Find("offerNameText").GetComponent<SpriteText>().Text);
            BankView view = Object.FindObjectsOfType<NetBankDollarView>().First(v => v.ID == "gold_1");
            DollarStoreItem pack = (DollarStoreItem)Singleton<GameStoreManager>.GetSingleton(false).GetDataById(view.ID);
            int gold = GameApi.GetPlayerStats().GetGold();

            // No paid result is set yet, so this purchase must leave the gold unchanged.
            Play.Press(Play.Button(view, "buyButton")); // OpenIAB answers unpaid
            Engine.RunFrames(5);
            Assert.Equal(gold, GameApi.GetPlayerStats().GetGold());

            // Sets only the next purchase's result, so it must precede each paid press.
            OnePF.OpenIAB.SetNextPurchaseResult(true);
            Play.Press(Play.Button(view, "buyButton"));
            Engine.RunFrames(5);
            // A paid pack adds its whole total count, not its base amount.
            Assert.Equal(gold + pack.GetTotalCount(), GameApi.GetPlayerStats().GetGold());

            // the offer pack in a search's pause panel: unpaid, then paid
            Play.Press(Play.Find<NetBank>().closeButton);
            UIButton offer = PausedSearchOffer<OfferViewCommon>();
            var tools = GameApi.GetInventoryManager().GetToolManager();
            int t001 = tools.GetItemCount("T001");
            Play.Press(offer);
            Engine.RunFrames(5);
            Assert.Equal(t001, tools.GetItemCount("T001"));
            OnePF.OpenIAB.SetNextPurchaseResult(true);
            Play.Press(offer);
            Engine.RunFrames(5);
            // The offer pack gives three T001.
            Assert.Equal(t001 + 3, tools.GetItemCount("T001"));
        }

        // a search entered and paused: the buy button of the pause panel's offer view
        static UIButton PausedSearchOffer<T>() where T : OfferView
        {
            GameApi.GetPlayerStats().AddHealth(100);
            GameplayTests.EnterRoom();
            Play.Press(Play.Find<SearchPauseButton>().GetComponent<UIButton>());
            Assert.Equal(OfferName, Play.Find<T>().offerName.Text);
            return Play.Find<T>().buyOfferButton;
        }

        // the offer pack's name, in words (Data/Strings_English)
        internal const string OfferName = "Explorer's Pack";

        [Fact] // job 22: the Amazon Underground build's offer pack is bought for gold, through its confirm dialog; with too little gold the bank opens
        public void AmazonOfferPackIsBoughtForGold() => Isolated.Run(typeof(MivizaTests), nameof(AmazonOfferPackIsBoughtForGoldBody));

        static void AmazonOfferPackIsBoughtForGoldBody()
        {
            // Set before the game starts, so the Amazon build's views are the ones created.
            Play.BuildSettings<CrSettings>().SetPlatformIndex((int)Veltafen.PLATFORM.AMAZON_UNDERGROUND);
            Play.StartPastTutorial(Isolated.NewDataPath());
            PlayerStats stats = GameApi.GetPlayerStats();
            // Adds the difference, so gold ends exactly at the price. For example, price 50 with
            // 80 held adds -30.
            stats.AddGold((int)Singleton<GameStoreManager>.GetSingleton(false).GetDataById("offer_1").getPriceValue() - stats.GetGold()); // its price in gold
            UIButton offer = PausedSearchOffer<OfferViewAmazon>();
            var tools = GameApi.GetInventoryManager().GetToolManager();
            int t001 = tools.GetItemCount("T001");
            Play.Press(offer);
            Play.Press(Play.Button(Play.Find<InfoIconDialogYesNo>(), "positiveButton"));
            // Gold was exactly the price, so the purchase leaves 0.
            Assert.Equal(t001 + 3, tools.GetItemCount("T001"));
            Assert.Equal(0, stats.GetGold());

            // With 0 gold the confirm gives no tools and opens the bank instead.
            Play.Press(offer);
            Play.Press(Play.Button(Play.Find<InfoIconDialogYesNo>(), "positiveButton"));
            Assert.Equal(t001 + 3, tools.GetItemCount("T001"));
            Assert.True(GameApi.GetWindowState().ExistWindow(Bank.PANEL_NAME));
        }

        [Fact] // job 22: the local-bank build opens its own bank, where a gold pack is bought for silver
        public void LocalBankSellsAPackForSilver() => Isolated.Run(typeof(MivizaTests), nameof(LocalBankSellsAPackForSilverBody));

        static void LocalBankSellsAPackForSilverBody()
        {
            // Both flags must be set before the start, which reads them.
            Play.BuildSettings<GameSettings>().IsLocalBank = true; // the local build: its own bank, and no network (its store data holds the bank's collection items)
            Play.BuildSettings<GameSettings>().IsNetworkFeature = false;
            Play.StartPastTutorial(Isolated.NewDataPath());
            PlayerStats stats = GameApi.GetPlayerStats();
            stats.AddSilver(1000);
            int gold = stats.GetGold(), silver = stats.GetSilver();
            Play.Press(HUDPanel.GetSingleton().playerInfo.addButtons.addGold);
            Assert.Equal(OfferName, Play.Find<LocalBankOfferView>().transform.Find("offerNameText").GetComponent<SpriteText>().Text);
            BankView view = Object.FindObjectsOfType<LocalBankDollarView>().First(v => v.ID == "gold_1");
            DollarStoreItem pack = (DollarStoreItem)Singleton<GameStoreManager>.GetSingleton(false).GetDataById(view.ID);
            Play.Press(Play.Button(view, "buyButton"));
            Assert.Equal(gold + pack.GetTotalCount(), stats.GetGold());
            // The price comes back as a non-int value, hence the cast after subtracting.
            Assert.Equal((int)(silver - pack.getPriceValue()), stats.GetSilver());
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
            // No banner exists before the first hallway is loaded.
            Assert.Null(Object.FindObjectOfType<MIVIZA.Promo.BannerObject>());
            ObjectUtils.LoadLevel("hallway_1");
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "hallway_1", 20));
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<MIVIZA.Promo.BannerObject>() != null, 2));
            Assert.True(Object.FindObjectOfType<MIVIZA.Promo.BannerObject>().ActiveButton);

            // the hallways entered again and again, 18 times in all: the banner shows each time; from the 5th on, every 3rd
            // (commerce_data) asks the ad of AppLovin, which fails, and the next the promo interstitial: the player closes the
            // first and presses the second, which opens its URL and spends the banner; the entries after go on with none to
            // show, and the ad is still asked every 3rd
            var log = new ThreadLog();
            // Console output is captured so the AppLovin lines can be counted. It is restored
            // after the loop.
            System.IO.TextWriter stdout = System.Console.Out;
            System.Console.SetOut(log);
            // Entries 2 to 18, after the first load above, make 18 entries.
            for (int entry = 2; entry <= 18; entry++)
            {
                // The entry mod 5 picks the hallway, so consecutive entries differ. For example,
                // entry 6 gives index 1, which is hallway_2.
                string hallway = "hallway_" + new[] { 1, 2, 3, 5, 8 }[entry % 5];
                Assert.True(Engine.RunUntil(() => // the walks' achievement and the daily bonus taken, as their buttons take them
                {
                    GameplayTests.TapRewards();
                    return !GameApi.GetWindowState().ExistWindows() && Play.Find<LoadLevelPanel>() == null;
                }, 5), "entry " + entry + ": " + GameApi.GetWindowState().GetWindowsString());
                ObjectUtils.LoadLevel(hallway);
                Assert.True(Engine.RunUntil(() => Application.loadedLevelName == hallway && Play.Find<LoadLevelPanel>() == null, 20));
                // The static banner must show through entry 9 and never after, once the
                // interstitial has spent it.
                Assert.Equal(entry <= 9, Engine.RunUntil(() => Play.Find<MIVIZA.ZenvaRo.TranslateSample>() != null, 2)); // the static banner, till spent
                MIVIZA.Promo.BannerObject interstitial = Object.FindObjectsOfType<MIVIZA.Promo.BannerObject>().FirstOrDefault(b => !b.GetComponent<MIVIZA.ZenvaRo.TranslateSample>());
                // AppLovin is asked at 5 and 8 and fails, so the promo interstitial follows at 6
                // and 9 only.
                Assert.Equal(entry == 6 || entry == 9, interstitial != null);
                if (entry == 6) interstitial.transform.Find("CloseUI(Clone)").GetComponent<UnityEngine.UI.Button>().onClick.Invoke(); // its close
                if (entry == 9)
                {
                    interstitial.button.onClick.Invoke(); // the banner itself
                    Engine.Step();
                    // Uses Unity's bool conversion: a destroyed object tests false.
                    Assert.False(interstitial);
                    // -1 marks the promo interstitial as spent.
                    Assert.Equal(-1, MIVIZA_API.PromoInterstutialStep);
                }
            }
            System.Console.SetOut(stdout);
            string[] lines = log.ToString().Split('\n');
            // Asked at entries 5, 8, 11, 14 and 17: five failures.
            Assert.Equal(5, lines.Count(l => l.StartsWith("AppLovin: interstutial is not loaded")));
            Assert.DoesNotContain(lines, l => l.StartsWith("Exception"));
            MIVIZA_API.hidePromoStatic();

            bool? shown = null;
            // Stays null if the callback never fires, and then .Value throws, failing the test.
            MIVIZA_API.showCommerceInterstutial(COMMERCE_SYSTEM.APP_LOVIN, result => shown = result);
            Engine.RunFrames(5);
            Assert.False(shown.Value);
        }

        // the WP8 build, as the editor's build settings (CrSettings) choose it
        static void WP8Build() => Play.BuildSettings<CrSettings>().SetPlatformIndex((int)Veltafen.PLATFORM.WP8);

        // the log lines that this test's own thread writes (other tests run beside it)
        class ThreadLog : System.IO.StringWriter
        {
            /// <summary>
            /// Captured when the log is created, that is, on the test's thread.
            /// </summary>
            readonly int thread = System.Environment.CurrentManagedThreadId;
            public override void Write(char value) { if (System.Environment.CurrentManagedThreadId == thread) base.Write(value); }
            public override void Write(string value) { if (System.Environment.CurrentManagedThreadId == thread) base.Write(value); }
            public override void Write(char[] buffer, int index, int count) { if (System.Environment.CurrentManagedThreadId == thread) base.Write(buffer, index, count); }
        }

        // the WP8 build from scene 0 to the map, where TrialHandler takes the start's trial step
        static void StartWP8(string dir)
        {
            WP8Build();
            Play.StartGame(dir);
            // Waits for the map with its TrialHandler present. The extra step lets the handler
            // take its trial step.
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "map_FirstFloor" && Object.FindObjectOfType<TrialHandler>(), 20));
            Engine.Step();
        }

        [Fact] // job 29
        public void TrialWindowStaysWhenTheFullVersionIsNotPaid()
        {
            string dir = Isolated.NewDataPath();
            // Four starts in one data folder, so PlayerPrefs carry the count down: 2, 1, 0, -1.
            // Each start runs in its own context.
            for (int left = 2; left >= -1; left--) // the trial's starts (StoreSettings: 3), each a step
                Isolated.Run(typeof(MivizaTests), nameof(TrialStartBody), dir, left);
            Isolated.Run(typeof(MivizaTests), nameof(TrialWindowStaysWhenTheFullVersionIsNotPaidBody), dir);
        }

        static void TrialStartBody(string dir, int left)
        {
            StartWP8(dir);
            // After the n-th start the value is 3 - n. For example, the first start leaves 2.
            Assert.Equal(left, PlayerPrefs.GetInt("STORE_TRIAL"));
            // No window appears while the trial's starts remain.
            Assert.Null(Object.FindObjectOfType<TrialWindow>());
            Engine.Quit();
        }

        static void TrialWindowStaysWhenTheFullVersionIsNotPaidBody(string dir)
        {
            // The fifth start is past the period.
            StartWP8(dir); // past the period: the window opens
            Assert.True(MIVIZA_API.StoreIsTrial);
            TrialWindow window = Object.FindObjectOfType<TrialWindow>();
            Assert.NotNull(window);
            // Tap must report that the press was handled.
            Assert.True(window.button.Tap()); // the purchase answers unpaid
            Engine.RunFrames(5);

            // The window survives an unpaid purchase, and the build stays a trial.
            Assert.True(window);
            Assert.True(MIVIZA_API.StoreIsTrial);
        }
    }
}
