// The game's server and its client NetworkSystem (issue 11): job 26, and the screenshot (job 32, which needs the internet), with the stand-in server (stubs/Server) on a free loopback port.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Veltafen;
using Veltafen.Network;
using Xunit;
using GameApi = Veltafen.Game;

using static Game.Tests.Play;

namespace Game.Tests
{
    // UNITY_HOST_MAP is the process's: these tests run alone
    [CollectionDefinition("network", DisableParallelization = true)]
    public class NetworkCollection { }

    [Collection("network")]
    public class NetworkTests
    {
        // runs the bodies with GameConst's hosts sent to a fresh server (or, stopped, to a closed port)
        static void WithServer(bool running, Action<string> run)
        {
            var server = new Server.GameServer();
            server.Start();
            if (!running) server.Stop();
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP", server.HostMap);
            try { run(server.HostMap); }
            finally { server.Stop(); Environment.SetEnvironmentVariable("UNITY_HOST_MAP", null); }
        }

        static void StartOnline(string dir)
        {
            StartPastTutorial(dir);
            Assert.True(Engine.RunUntil(() => GameApi.StorageManager.PlayerInitialized(), 20));
            Assert.True(NetworkSystem.IsInternetAccess);
        }

        static long PlayerId() => GameApi.StorageManager.GetUserManager().GetPlayerId();

        // the confirm dialog's positive button, then the request's answer
        static void Confirm()
        {
            Assert.True(Engine.RunUntil(() => Find<ConfirmDialog>() != null, 5));
            Press(Find<ConfirmDialog>().controls.useButton);
            Engine.RunFrames(5);
        }

        static void OpenGifts()
        {
            NetworkSystem.Instance.GetGifts(PlayerId());
            Assert.True(Engine.RunUntil(() => NetworkSystem.Instance.GetGiftManager().GetGifts().Count > 0, 10));
            GiftPanel.Create(NetworkSystem.Instance.GetGiftManager().GetGifts());
            Engine.Step();
        }

        [Fact] // job 26: friend by code, wall message, gift sent and taken
        public void PlayerAddsAFriendByCodeWritesOnTheWallAndSendsAGiftTheFriendTakes()
        {
            string a = Isolated.NewDataPath(), b = Isolated.NewDataPath();
            WithServer(true, map =>
            {
                Isolated.Run(typeof(NetworkTests), nameof(FirstStartBody), a);
                Isolated.Run(typeof(NetworkTests), nameof(BefriendWriteAndGiftBody), b, File.ReadAllText(Path.Combine(a, "code")));
                Isolated.Run(typeof(NetworkTests), nameof(TakeGiftBody), a);
            });
        }

        static void FirstStartBody(string dir)
        {
            StartOnline(dir);
            File.WriteAllText(Path.Combine(dir, "code"), GameApi.StorageManager.GetUserManager().GetUser(PlayerId()).GetHexIdString());
            Engine.Quit();
        }

        static void BefriendWriteAndGiftBody(string dir, string code)
        {
            StartOnline(dir);
            long friend = Convert.ToInt64(code, 16);

            NetworkPanel.Create(NetworkPanel.OpenedTab.Players);
            // shown, the players tab opened and the panel moved in place (10 frames after)
            Assert.True(Engine.RunUntil(() => NetworkPanel.GetSingleton(false) && NetworkPanel.GetSingleton(false).transform.localPosition.y == 120f, 10));
            Press(Find<PlayersPanel>().controls.inputCodeButton);
            TextFieldDialog dialog = Find<TextFieldDialog>();
            dialog.controls.textField.Type(code);
            Press(dialog.controls.positiveButton);
            Assert.True(Engine.RunUntil(() => NetworkSystem.Instance.GetFriendsManager().IsFriend(friend), 10));
            NetworkPanel.GetSingleton(false).Hide(null);
            Engine.RunFrames(2);

            GameObject panel = (GameObject)UnityEngine.Object.Instantiate(PrefabsHolder.GetSendMessagePanelPrefab());
            panel.GetComponent<SendMessagePanel>().Init(NetworkSystem.Instance.GetFriendsManager().GetFriend(friend));
            panel.GetComponent<SendMessagePanel>().Show(null);
            panel.GetComponent<SendMessagePanel>().controls.inputField.Type("Hello, Holmes");
            Press(panel.GetComponent<SendMessagePanel>().controls.sendButton);
            Engine.RunFrames(5);

            int sent = 0;
            new GameObject("wait").AddComponent<GiftSendedHandler>().RegisterAction(d => sent++, code => { });
            NetworkSystem.Instance.SendGift(PlayerId(), friend, "CE0001", 1);
            Assert.True(Engine.RunUntil(() => sent == 1, 10));
            Engine.Quit();
        }

        static void TakeGiftBody(string dir)
        {
            StartOnline(dir);
            int count = GameApi.GetPlayerCollectionManager().GetCollectionElementsCount("CE0001");

            NetworkSystem.Instance.ReadWall(PlayerId());
            Assert.True(Engine.RunUntil(() => NetworkSystem.Instance.GetWallManager().GetPlayerWall() != null, 10));
            Wall wall = NetworkSystem.Instance.GetWallManager().GetPlayerWall();
            IWallEntry entry = Assert.Single(wall.GetEntries());
            Assert.Equal("Hello, Holmes", entry.GetMessage().GetText());
            Assert.True(NetworkSystem.Instance.GetFriendsManager().IsFriend(entry.GetSenderId()));

            OpenGifts();
            GiftView view = UnityEngine.Object.FindObjectsOfType<GiftView>().First(v => v.controls.giftName.Text != "");
            Press(view.controls.takeButton);
            Confirm();
            Assert.Equal(count + 1, GameApi.GetPlayerCollectionManager().GetCollectionElementsCount("CE0001"));
            Assert.Empty(NetworkSystem.Instance.GetGiftManager().GetGifts());
            NetworkSystem.Instance.GetGifts(PlayerId());
            Engine.RunFrames(3);
            Assert.Empty(NetworkSystem.Instance.GetGiftManager().GetGifts());
        }

        [Fact] // job 26: take all gifts for 150 silver
        public void TakingAllGiftsCostsItsSilver() => WithServer(true, map => Isolated.Run(typeof(NetworkTests), nameof(TakeAllBody), Isolated.NewDataPath()));

        static void TakeAllBody(string dir)
        {
            StartOnline(dir);
            NetworkSystem.Instance.SendGift(PlayerId(), PlayerId(), "CE0001", 1);
            NetworkSystem.Instance.SendGift(PlayerId(), PlayerId(), "CE0002", 1);
            Engine.RunFrames(3);
            GameApi.GetPlayerStats().AddSilver(1000 - GameApi.GetPlayerStats().GetSilver());
            int ce1 = GameApi.GetPlayerCollectionManager().GetCollectionElementsCount("CE0001");

            OpenGifts();
            Press(Find<GiftPanel>().controls.takeAllButton);
            Confirm();
            Assert.Equal(850, GameApi.GetPlayerStats().GetSilver());
            Assert.Equal(ce1 + 1, GameApi.GetPlayerCollectionManager().GetCollectionElementsCount("CE0001"));
            NetworkSystem.Instance.GetGifts(PlayerId());
            Engine.RunFrames(3);
            Assert.Empty(NetworkSystem.Instance.GetGiftManager().GetGifts());
        }

        [Fact] // job 26 and 7: a wishlist, the news, a room record in the top
        public void WishlistNewsAndRecordAreKeptByTheServer() => WithServer(true, map => Isolated.Run(typeof(NetworkTests), nameof(WishlistNewsRecordBody), Isolated.NewDataPath()));

        static void WishlistNewsRecordBody(string dir)
        {
            StartOnline(dir);
            WishlistManager wishlists = NetworkSystem.Instance.GetWishlistManager();
            wishlists.Add(PlayerId(), "CE0002");
            NetworkSystem.Instance.WriteWishlist(PlayerId());
            Engine.RunFrames(2);
            wishlists.ReplaceWishlist(PlayerId(), "");
            NetworkSystem.Instance.ReadWall(PlayerId());
            Assert.True(Engine.RunUntil(() => wishlists.ContainsElement(PlayerId(), "CE0002"), 10));

            NetworkSystem.Instance.GetNews();
            Assert.True(Engine.RunUntil(() => NetworkSystem.Instance.GetNewsManager().NewsReceived(), 10));
            Assert.Contains(NetworkSystem.Instance.GetNewsManager().GetNews(), n => n.GetTitle() == "Gifts");

            NetworkSystem.Instance.WriteRecord(GameApi.GetPlayerStats().GetName(), 4, 700);
            Assert.True(Engine.RunUntil(() => NetworkSystem.Instance.GetTopManager().GetPlayerTopManager().ExistTopForLocation(4), 10));
            Assert.Equal(700, NetworkSystem.Instance.GetTopManager().GetPlayerTopManager().GetTopForLocation(4).GetUserCount());
            Assert.Equal(1, NetworkSystem.Instance.GetTopManager().GetAllUsersTopManager().GetTopForLocation(4).GetTopPosition());
            Assert.Equal(700, NetworkSystem.Instance.GetRecordsManager().GetRecords1(4).GetCount());
        }

        [Fact] // job 26: no server, the game goes on offline
        public void WithTheServerStoppedARequestReportsNoConnectionAndTheGameGoesOn() => WithServer(false, map => Isolated.Run(typeof(NetworkTests), nameof(OfflineBody), Isolated.NewDataPath()));

        static void OfflineBody(string dir)
        {
            StartPastTutorial(dir);
            Assert.False(NetworkSystem.IsInternetAccess);
            Assert.False(GameApi.StorageManager.PlayerInitialized());

            int error = -1;
            new GameObject("wait").AddComponent<GiftsReceivedHandler>().RegisterAction(lst => error = 0, code => error = code);
            NetworkSystem.Instance.GetGifts(PlayerId());
            Assert.True(Engine.RunUntil(() => error >= 0, 10));
            Assert.True(error > 0);
            Engine.RunSeconds(2);
            Assert.True(Singleton<GameController>.GetSingleton(false).GameInitialized);
        }

        [Fact] // job 32: the room's screenshot button (it needs the internet), the panel's Facebook button
        public void ScreenshotIsWritten() => WithServer(true, map => Isolated.Run(typeof(NetworkTests), nameof(ScreenshotBody), Isolated.NewDataPath()));

        static void ScreenshotBody(string dir)
        {
            StartOnline(dir);
            GameApi.GetPlayerStats().AddHealth(100);
            GameplayTests.EnterRoom();
            Press(Find<ScreenshotButton>().GetComponent<UIButton>());
            Assert.True(Engine.RunUntil(() => Find<ScreenshotPanel>() != null, 10));
            Assert.True(File.Exists(Path.Combine(dir, "ScreenShot0.png")));
            Press(Button(Find<ScreenshotPanel>(), "facebookButton"));
            Assert.Null(Find<ScreenshotPanel>());
        }
    }
}
