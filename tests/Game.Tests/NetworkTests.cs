// The game's server and its client NetworkSystem: job 26, and the screenshot (job 32, which needs the internet), with the stand-in server (stubs/Server) on a free loopback port.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;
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
        // runs the bodies with GameConst's hosts sent to a fresh server, the stand-in as its own process on a free port, started with the options given (or, stopped, to a closed port)
        internal static void WithServer(bool running, Action<string> run, params string[] options)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Server.dll"), "--port", "0" }.Concat(options)) start.ArgumentList.Add(arg);
            using Process server = Process.Start(start);
            string line;
            while (!(line = server.StandardOutput.ReadLine()).StartsWith("UNITY_HOST_MAP=")) { }
            string map = line.Substring("UNITY_HOST_MAP=".Length);
            if (!running) { server.Kill(); server.WaitForExit(); }
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP", map);
            try { run(map); }
            finally { if (running) { server.Kill(); server.WaitForExit(); } Environment.SetEnvironmentVariable("UNITY_HOST_MAP", null); }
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

        // the HUD's gifts button: the gifts read from the server, then their panel
        static void OpenGifts()
        {
            PressHud(HUDPanel.HudButtonType.gifts);
            Assert.True(Engine.RunUntil(() => Find<GiftPanel>() != null, 10));
            Engine.Step();
        }

        static void Tab(string name) => Assert.True(UnityEngine.Object.FindObjectsOfType<UIPanelTab>().First(t => t.name == name).Tap());

        // the players tab's code button, a code typed into its dialog
        static void EnterFriendCode(string code)
        {
            Press(Find<PlayersPanel>().controls.inputCodeButton);
            TextFieldDialog dialog = Find<TextFieldDialog>();
            dialog.controls.textField.Type(code);
            Press(dialog.controls.positiveButton);
        }

        // a full collection without its charge items: its charge button opens the charge items' panel (CH0001 first)
        static ChargeElementInfoView ChargeItemView()
        {
            foreach (CollectionElementData e in Res.GetCollectionDataManager().GetCollectionData("C00001").GetCollectionElementDatas())
                GameApi.GetPlayerCollectionManager().AddCollectionElement(e.GetId(), 1);
            Assert.True(Engine.RunUntil(() => !GameApi.GetWindowState().ExistWindows(), 10));
            PressHud(HUDPanel.HudButtonType.collections);
            Press(UnityEngine.Object.FindObjectsOfType<ChargeCollectionFrame>().First(f => f.GetCollection().GetId() == "C00001").GetChargeButton());
            return Find<ChargeElementInfoPanel>().controls.view1;
        }

        [Fact] // job 26: a wall message; a friend by code; a wished charge item asked for and gifted from the friends tab, and a wished ingredient, which the friend takes
        public void PlayerAddsAFriendByCodeWritesOnTheWallAndSendsAGiftTheFriendTakes()
        {
            string a = Isolated.NewDataPath(), b = Isolated.NewDataPath();
            WithServer(true, map =>
            {
                Isolated.Run(typeof(NetworkTests), nameof(FirstStartBody), a);
                Isolated.Run(typeof(NetworkTests), nameof(BefriendWriteAndGiftBody), b, File.ReadAllText(Path.Combine(a, "code")), File.ReadAllText(Path.Combine(a, "ingredient")));
                Isolated.Run(typeof(NetworkTests), nameof(TakeGiftBody), a);
            });
        }

        // a player who wishes for a charge item from the charge items panel
        static void FirstStartBody(string dir)
        {
            StartOnline(dir);
            Press(ChargeItemView().controls.addToWishlistButton); // wishes for CH0001
            Assert.True(NetworkSystem.Instance.GetWishlistManager().ContainsElement(PlayerId(), "CH0001"));
            // the wish shows on the collection panel's wishlist, then on the wall's (the HUD's wall button); a view with no wish shows the transparent texture
            string[] shown = { ResUtils.GetCollectionInfo("CH0001").GetTexture().name, "Textures/transparent", "Textures/transparent", "Textures/transparent", "Textures/transparent" };
            Assert.Equal(shown, Find<CollectionWishlist>().controls.views.Select(v => Icon(v.controls.icon)));
            Press(Find<ChargeElementInfoPanel>().controls.closeButton);
            Press(Find<CollectionPanel>().controls.closeButton);
            PressHud(HUDPanel.HudButtonType.wall);
            Assert.True(Engine.RunUntil(() => NetworkPanel.GetSingleton(false) && NetworkPanel.GetSingleton(false).transform.localPosition.y == 120f, 10));
            Assert.Equal(shown, Find<WallPanel>().controls.wishlistView.controls.views.Select(v => Icon(v.controls.icon)));
            Press(Find<WallPanel>().controls.closeButton);
            // and for an ingredient from the alchemy panel
            PressHud(HUDPanel.HudButtonType.alchemy);
            AlchemyPanelIngredientView ingredient = Find<AlchemyPanel>().views[0];
            Press(ingredient.addButton);
            Assert.True(NetworkSystem.Instance.GetWishlistManager().ContainsElement(PlayerId(), ingredient.GetData().Ingredient.GetId()));
            File.WriteAllText(Path.Combine(dir, "ingredient"), ingredient.GetData().Ingredient.GetId());
            Engine.RunFrames(3);
            File.WriteAllText(Path.Combine(dir, "code"), GameApi.StorageManager.GetUserManager().GetUser(PlayerId()).GetHexIdString());
            Engine.Quit();
        }

        static void BefriendWriteAndGiftBody(string dir, string code, string ingredient)
        {
            StartOnline(dir);
            long friend = Convert.ToInt64(code, 16);
            GameApi.GetInventoryManager().GetOtherManager().AddItem("CH0001", 1); // bought in the store
            GameApi.GetInventoryManager().GetIngredientManager().AddItem(ingredient, 1);

            PressHud(HUDPanel.HudButtonType.wall);
            // shown, the wall tab opened and the panel moved in place (10 frames after)
            Assert.True(Engine.RunUntil(() => NetworkPanel.GetSingleton(false) && NetworkPanel.GetSingleton(false).transform.localPosition.y == 120f, 10));
            Press(Find<WallPanel>().controls.writeMessageButton);
            SendMessagePanel send = Find<SendMessagePanel>();
            send.controls.inputField.Type("Hello, Holmes");
            Press(send.controls.sendButton);
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectsOfType<WallEntryView>().Any(v => v.controls.message.Text == "Hello, Holmes"), 10));

            Tab("playersTab");
            EnterFriendCode("not a code");
            Press(Find<MessageBoxPanel>().controls.positiveButton);
            EnterFriendCode(code);
            Assert.True(Engine.RunUntil(() => NetworkSystem.Instance.GetFriendsManager().IsFriend(friend), 10));

            // the friends tab, brought in, lists the new friend with its wish
            Tab("friendsTab");
            FriendViewContainer view = UnityEngine.Object.FindObjectsOfType<FriendViewContainer>().First(v => v.GetData().GetId() == friend);
            Press(view.wishFrames[0].controls.giftButton);
            Press(Button(Find<InfoIconDialogYesNo>(), "positiveButton"));
            Assert.Equal(0, GameApi.GetInventoryManager().GetOtherManager().GetItemCount("CH0001"));
            Press(view.wishFrames[1].controls.giftButton); // the wished ingredient, which the player has
            Press(Button(Find<InfoIconDialogYesNo>(), "positiveButton"));
            Assert.Equal(0, GameApi.GetInventoryManager().GetIngredientManager().GetItemCount(ingredient));
            Press(Find<FriendsPanel>().closePanelButton);

            // asks the friends for a charge item (a message on their wall)
            Press(ChargeItemView().controls.askToFriendsButton);
            Press(Find<AskFriendPanel>().controls.askButton);
            Engine.RunFrames(5);
            Engine.Quit();
        }

        static void TakeGiftBody(string dir)
        {
            StartOnline(dir);
            NetworkSystem.Instance.ReadWall(PlayerId());
            Assert.True(Engine.RunUntil(() => NetworkSystem.Instance.GetWallManager().GetPlayerWall() != null, 10));
            string item = Res.GetStoreResourceManager().GetDiffManager().GetData("CH0001").GetName();
            Assert.Contains(NetworkSystem.Instance.GetWallManager().GetPlayerWall().GetEntries(), e => e.GetMessage().GetText() == "Could you send me " + item + "? I need it!");

            OpenGifts();
            for (int taken = 0; taken < 2; taken++)
            {
                GiftView view = UnityEngine.Object.FindObjectsOfType<GiftView>().First(v => v.controls.giftName.Text != "");
                Press(view.controls.takeButton);
                Confirm();
            }
            Assert.Equal(1, GameApi.GetInventoryManager().GetOtherManager().GetItemCount("CH0001"));
            Assert.Equal(1, GameApi.GetInventoryManager().GetIngredientManager().GetItemCount(File.ReadAllText(Path.Combine(dir, "ingredient"))));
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
            // the journal opened while the gifts are on their way: no gift panel over it, and the game's input is free again
            Assert.True(UnityEngine.Object.FindObjectsOfType<HudButton>().First(b => b.GetHudButtonType() == HUDPanel.HudButtonType.gifts).GetComponent<UIButton>().Tap());
            PressHud(HUDPanel.HudButtonType.journal);
            Assert.True(Engine.RunUntil(() => Find<WaitOperationObject>() == null, 10));
            Assert.Null(Find<GiftPanel>());
            Assert.False(GameApi.GetGameState().IsInputLocked());
            Press(Find<Journal>().closeButton);
            CloseWindows();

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
            // the save button writes the shot (the capture put aside first) and confirms; the confirm closed puts the panel away
            File.Delete(Path.Combine(dir, "ScreenShot0.png"));
            Press(Button(Find<ScreenshotPanel>(), "saveButton"));
            Assert.True(File.Exists(Path.Combine(dir, "ScreenShot0.png")));
            Press(Button(Find<InfoIconDialog>(), "closeBigButton"));
            Assert.True(Engine.RunUntil(() => Find<ScreenshotPanel>() == null, 2));
            // a second shot, posted from the panel's Facebook button
            Press(Find<ScreenshotButton>().GetComponent<UIButton>());
            Assert.True(Engine.RunUntil(() => Find<ScreenshotPanel>() != null, 10));
            Press(Button(Find<ScreenshotPanel>(), "facebookButton"));
            Assert.Null(Find<ScreenshotPanel>());
        }
    }
}
