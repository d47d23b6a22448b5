/*
 * Client for the game server. One instance persists across scenes and posts WWW forms; it hands
 * reply text to parsers, keeps results in its managers and reports outcomes through MessageSender.
 * Each request runs through CorRequest, which updates the static internet flag and calls either
 * the success or the fail callback. With network features on, Start waits for the game, then
 * repeats the base-info request until ServerData is set; that success starts the records and tops
 * read. WriteUser needs ServerData first. The codes sent with MessageSender here use -1 for
 * success and a positive value for failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Veltafen.Data;
using Veltafen.Network;
using UnityEngine;

namespace Veltafen
{
    /// <summary>
    /// Клиент игрового сервера (GameConst): запросы через WWW, ответы разбирают парсеры, данные держат менеджеры,
    /// о результатах сообщает MessageSender.
    /// </summary>
    [AddComponentMenu("Game/Network/Network System")]
    public class NetworkSystem : MonoBehaviour
    {
        /// <summary>
        /// Seconds between base-info attempts while replies fail.
        /// </summary>
        private const float RETRY_BASE_INFO_INTERVAL = 30f;

        /// <summary>
        /// Set by the first Awake; later copies destroy their own objects.
        /// </summary>
        private static NetworkSystem instance;
        /// <summary>
        /// Static, rewritten after each request: true after a reply without error, false after a
        /// failed one, and false until the first request finishes.
        /// </summary>
        private static bool internetAccess = false;

        /// <summary>
        /// The managers start empty, so getters return usable objects before any reply;
        /// recordsManager and topManager are replaced wholesale by later reads.
        /// </summary>
        private GiftManager giftManager = new GiftManager(new List<GiftData>());
        private NewsManager newsManager = new NewsManager();
        private FriendsManager friendsManager = new FriendsManager(new List<UserData>());
        private WallManager wallManager = new WallManager();
        private WishlistManager wishlistManager = new WishlistManager();
        private RecordsManager recordsManager = new RecordsManager();
        private TopManager topManager = new TopManager(new List<TopData>(), new List<TopData>());

        public static NetworkSystem Instance
        {
            get { return instance; }
        }

        public static bool IsInternetAccess
        {
            get { return internetAccess; }
        }

        /// <summary>
        /// Set only after a base-info reply is parsed. Null means there is no server id yet, and
        /// WriteUser then reports failure without sending.
        /// </summary>
        public ServerInfo ServerData { get; private set; }

        #region Monobehaviour

        private void Awake()
        {
            if (!instance)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void Start()
        {
            // The instance check keeps a duplicate from starting a second base-info loop.
            if (instance == this && GameSettings.EnableNetworkFeature)
            {
                StartCoroutine(CorReadBaseInfo());
            }
        }

        #endregion

        #region Managers

        public GiftManager GetGiftManager()
        {
            return giftManager;
        }

        public NewsManager GetNewsManager()
        {
            return newsManager;
        }

        public FriendsManager GetFriendsManager()
        {
            return friendsManager;
        }

        public WallManager GetWallManager()
        {
            return wallManager;
        }

        public WishlistManager GetWishlistManager()
        {
            return wishlistManager;
        }

        public RecordsManager GetRecordsManager()
        {
            // With network features off, records and tops come from LocalDataManager instead of
            // the server-filled managers.
            if (!GameSettings.EnableNetworkFeature)
            {
                return Singleton<LocalDataManager>.GetSingleton(false).GetRecordsManager();
            }
            return recordsManager;
        }

        public TopManager GetTopManager()
        {
            if (!GameSettings.EnableNetworkFeature)
            {
                return Singleton<LocalDataManager>.GetSingleton(false).GetTopManager();
            }
            return topManager;
        }

        #endregion

        #region Base info

        private IEnumerator CorReadBaseInfo()
        {
            // Player stats are read below, so this polls every 0.2 s until Game reports
            // initialized.
            while (!Game.Initialized())
            {
                yield return new WaitForSeconds(0.2f);
            }

            ServerDataManager.SaveInfo saved = SaveManager.Load<ServerDataManager.SaveInfo>("NETWORK_MANAGER");
            // Id from an earlier session, or 0 when nothing is saved. It is sent as id and later
            // compared with the id the server returns.
            long savedId = saved != null ? saved.id : 0;
            // Restores saved random-user ids and their timer before any request, so GetRandomUsers
            // can re-read the same users.
            if (saved != null && saved.randomUsers != null)
            {
                friendsManager.SetRandomUsersIds(saved.randomUsers);
                friendsManager.SetRandomTimer(saved.randomUserTimer);
            }

            // Each pass builds a new form with the current name, level and avatar. On failure it
            // waits 30 s and tries again until a reply parses.
            while (ServerData == null)
            {
                WWWForm form = new WWWForm();
                form.AddField("id", savedId.ToString());
                form.AddField("name", Game.GetPlayerStats().GetName());
                form.AddField("level", Game.GetPlayerStats().GetLevel());
                form.AddField("avatar", Game.GetPlayerStats().GetAvatar());

                // Yielding the started coroutine waits for the request to finish, so the
                // ServerData check below sees its outcome.
                yield return StartCoroutine(CorRequest(GameConst.BASE_INFO_URL, form, delegate(string text)
                {
                    ServerInfo info = new ServerInfoParser().Parse(text);
                    friendsManager.SetFriends(info.Friends);
                    ReadWishlists(info.Friends);
                    wishlistManager.ReplaceWishlist(info.Player.GetId(), info.Player.GetWishlist());
                    // Assigned after friends and wishlists are stored; this ends the retry loop.
                    ServerData = info;
                    // The second argument is 1 only when the server returns the saved id. A first
                    // run sends 0, so it is 0 there for any nonzero returned id.
                    MessageSender.SendExistUserMessage(info.Player.GetId(), info.Player.GetId() == savedId ? 1 : 0, -1);
                    // Records and tops are read only after base info succeeds.
                    StartCoroutine(CorReadRecords());
                }, delegate
                {
                    // A failure reports the saved id with the base-info error code, then a general
                    // network error.
                    MessageSender.SendExistUserMessage(savedId, 0, (int)NetworkErrorType.READ_BASE_INFO_ERROR);
                    MessageSender.SendNetworkErrorMessage(NetworkErrorType.READ_BASE_INFO_ERROR);
                }));

                if (ServerData == null)
                {
                    yield return new WaitForSeconds(RETRY_BASE_INFO_INTERVAL);
                }
            }
        }

        private void ReadWishlists(List<UserData> users)
        {
            foreach (UserData u in users)
            {
                wishlistManager.ReplaceWishlist(u.GetId(), u.GetWishlist());
            }
        }

        public void WriteUser(string uname, int level, int avatar)
        {
            if (ServerData == null)
            {
                MessageSender.SendPlayerWrittenMessage(1);
                return;
            }
            // MAIN_URL requests carry an action field that names the operation; see MainForm.
            WWWForm form = MainForm("write_user");
            form.AddField("id", ServerData.Player.GetId().ToString());
            form.AddField("name", uname);
            form.AddField("level", level);
            form.AddField("avatar", avatar);
            StartCoroutine(CorRequest(GameConst.MAIN_URL, form, delegate(string text)
            {
                // The local copy changes only after the server accepts, so ServerData mirrors what
                // was written.
                ServerData.Player.SetName(uname);
                ServerData.Player.SetLevel(level);
                ServerData.Player.SetAvatar(avatar);
                MessageSender.SendPlayerWrittenMessage(-1);
            }, delegate
            {
                MessageSender.SendPlayerWrittenMessage(1);
            }));
        }

        #endregion

        #region Players and friends

        public void GetRandomUsers()
        {
            // Without saved ids a new random set is requested; with them the same users are
            // re-read by id.
            if (!friendsManager.HasSavedRandomUsers())
            {
                RequestNewRandomUsers();
                return;
            }
            WWWForm form = MainForm("users");
            // Ids are joined with commas: [12, 40, 7] becomes "12,40,7".
            form.AddField("ids", string.Join(",", friendsManager.GetRandomUsersIds().ConvertAll(id => id.ToString()).ToArray()));
            StartCoroutine(CorRequest(GameConst.MAIN_URL, form, delegate(string text)
            {
                SetRandomUsers(new UsersParser().Parse(text));
            }, delegate
            {
                MessageSender.SendRandomUsersReceivedMessage(null);
            }));
        }

        public void RequestNewRandomUsers()
        {
            WWWForm form = MainForm("random_users");
            form.AddField("id", Game.StorageManager.GetUserManager().GetPlayerId().ToString());
            StartCoroutine(CorRequest(GameConst.MAIN_URL, form, delegate(string text)
            {
                SetRandomUsers(new RandomUsersParser().Parse(text));
            }, delegate
            {
                MessageSender.SendRandomUsersReceivedMessage(null);
            }));
        }

        private void SetRandomUsers(List<UserData> users)
        {
            friendsManager.SetRandomUsers(users);
            // Saving the ids lets a later GetRandomUsers re-read these same users.
            friendsManager.SetRandomUsersIds(users.ConvertAll(u => u.GetId()));
            ReadWishlists(users);
            MessageSender.SendRandomUsersReceivedMessage(friendsManager.GetRandomUsers());
        }

        public void AddFriend(long first, long second)
        {
            WWWForm form = MainForm("add_friend");
            form.AddField("first", first.ToString());
            form.AddField("second", second.ToString());
            // Fire-and-forget: both the reply and a failure are ignored.
            StartCoroutine(CorRequest(GameConst.MAIN_URL, form, delegate(string text) { }, delegate { }));
        }

        public void AddFriendCode(long first, long second)
        {
            WWWForm form = MainForm("add_friend");
            form.AddField("first", first.ToString());
            form.AddField("second", second.ToString());
            StartCoroutine(CorRequest(GameConst.MAIN_URL, form, delegate(string text)
            {
                List<UserData> users = new UsersParser().Parse(text);
                // An empty user list in the reply is reported with code 2, separate from the
                // transport failure code 1.
                if (users.Count == 0)
                {
                    MessageSender.SendFriendAddedCodeMessage(null, 2);
                    return;
                }
                // Only the first returned user is added as a friend, though wishlists are read for
                // every returned user.
                friendsManager.AddFriend(users[0]);
                ReadWishlists(users);
                MessageSender.SendFriendAddedCodeMessage(users[0], -1);
            }, delegate
            {
                MessageSender.SendFriendAddedCodeMessage(null, 1);
            }));
        }

        #endregion

        #region Wall and wishlist

        public void ReadWall(long wallId)
        {
            WWWForm form = MainForm("read_wall");
            form.AddField("wall_id", wallId.ToString());
            form.AddField("reader", Game.StorageManager.GetUserManager().GetPlayerId().ToString());
            StartCoroutine(CorRequest(GameConst.MAIN_URL, form, delegate(string text)
            {
                WallParser parser = new WallParser();
                Wall wall = parser.GetWall(text);
                List<UserData> friends = parser.GetFriends(text);
                // The reply's friend list replaces the stored friends only when the wall read is
                // the player's own.
                if (wallId == Game.StorageManager.GetUserManager().GetPlayerId())
                {
                    friendsManager.SetFriends(friends);
                }
                ReadWishlists(friends);
                XmlWishlistReader.Result wishlist = new XmlWishlistReader().Parse(text);
                // A reply without a wishlist leaves the stored ones unchanged.
                if (wishlist != null)
                {
                    wishlistManager.ReplaceWishlist(wishlist.UserId, wishlist.WishlistStr);
                }
                wallManager.SetWall(wall);
                MessageSender.SendWallReceivedMessage(wall);
            }, delegate
            {
                MessageSender.SendWallReceivedMessage(null);
            }));
        }

        public void AddWallMessage(long wallId, long senderId, string text)
        {
            WWWForm form = MainForm("add_wall_message");
            form.AddField("wall_id", wallId.ToString());
            form.AddField("sender_id", senderId.ToString());
            form.AddField("text", text);
            StartCoroutine(CorRequest(GameConst.MAIN_URL, form, delegate(string reply)
            {
                // The reply is parsed as a wall and its first entry taken as the new message. It
                // is added locally only if that wall is already cached.
                IWallEntry entry = new WallParser().GetWall(reply).GetEntries()[0];
                if (wallManager.ContainsWall(wallId))
                {
                    wallManager.GetWall(wallId).GetEntries().Add(entry);
                }
                MessageSender.SendWallEntryAddedMessage(entry);
            }, delegate
            {
                MessageSender.SendWallEntryAddedMessage(null);
            }));
        }

        public void RemoveWallMessage(IWallEntry entry)
        {
            long wallId = entry.GetWallId();
            long msgId = entry.GetMessage().GetId();
            WWWForm form = MainForm("remove_wall_message");
            form.AddField("wall_id", wallId.ToString());
            form.AddField("message_id", msgId.ToString());
            StartCoroutine(CorRequest(GameConst.MAIN_URL, form, delegate(string text)
            {
                // The local entry is removed only after the server confirms. A failure reports
                // (-1, -1) in place of ids.
                wallManager.RemoveWallMessage(wallId, msgId);
                MessageSender.SendWallEntryDeletedMessage(wallId, msgId);
            }, delegate
            {
                MessageSender.SendWallEntryDeletedMessage(-1, -1);
            }));
        }

        public void SetCompletedStatus(long entryId)
        {
            WWWForm form = MainForm("set_completed");
            form.AddField("entry_id", entryId.ToString());
            StartCoroutine(CorRequest(GameConst.MAIN_URL, form, delegate(string text) { }, delegate { }));
        }

        public void WriteWishlist(long userId)
        {
            WWWForm form = MainForm("write_wishlist");
            form.AddField("id", userId.ToString());
            // Sends the wishlist string currently held locally for that user.
            form.AddField("wishlist", wishlistManager.GetWishlistString(userId));
            StartCoroutine(CorRequest(GameConst.MAIN_URL, form, delegate(string text) { }, delegate { }));
        }

        #endregion

        #region Gifts

        public void GetGifts(long userId)
        {
            WWWForm form = MainForm("get_gifts");
            form.AddField("id", userId.ToString());
            StartCoroutine(CorRequest(GameConst.MAIN_URL, form, delegate(string text)
            {
                List<GiftData> gifts = new GiftsParser().GetData(text);
                giftManager.SetGifts(gifts);
                MessageSender.SendGiftsReceivedMessage(gifts, -1);
            }, delegate
            {
                MessageSender.SendGiftsReceivedMessage(null, 1);
            }));
        }

        public void SendGift(long sender, long receiver, string itemId, int count)
        {
            WWWForm form = MainForm("send_gift");
            form.AddField("sender", sender.ToString());
            form.AddField("receiver", receiver.ToString());
            form.AddField("item", itemId);
            form.AddField("count", count);
            StartCoroutine(CorRequest(GameConst.MAIN_URL, form, delegate(string text)
            {
                // A successful send increments the AC_SEND_N_GIFTS counter by one.
                Game.GetGameCountersManager().IncreaseCounter("AC_SEND_N_GIFTS", 1);
                MessageSender.SendGiftSendedMessage(new GiftSendedHandler.MessageData()
                {
                    Sender = sender, Receiver = receiver, GiftId = itemId, Count = count
                }, -1);
            }, delegate
            {
                MessageSender.SendGiftSendedMessage(null, 1);
            }));
        }

        public void TakeGift(GiftData data)
        {
            WWWForm form = MainForm("take_gift");
            form.AddField("id", data.GetReceiverId().ToString());
            form.AddField("gift", data.GetId().ToString());
            StartCoroutine(CorRequest(GameConst.MAIN_URL, form, delegate(string text)
            {
                // Both outcomes pass the gift back, so the listener knows which gift the result
                // concerns.
                MessageSender.SendGiftTakenMessage(data, -1);
            }, delegate
            {
                MessageSender.SendGiftTakenMessage(data, 1);
            }));
        }

        public void TakeAllGifts(long userId)
        {
            WWWForm form = MainForm("take_all_gifts");
            form.AddField("id", userId.ToString());
            StartCoroutine(CorRequest(GameConst.MAIN_URL, form, delegate(string text)
            {
                MessageSender.SendTakeAllGiftsMessage(-1);
            }, delegate
            {
                MessageSender.SendTakeAllGiftsMessage(1);
            }));
        }

        #endregion

        #region News, records and tops

        public void GetNews()
        {
            StartCoroutine(CorRequest(GameConst.MAIN_URL, MainForm("news"), delegate(string text)
            {
                List<NewsData> news = NewsParser.Parse(text);
                newsManager.SetNews(news);
                MessageSender.SendNewsReceivedMessage(news, -1);
            }, delegate
            {
                MessageSender.SendNewsReceivedMessage(null, 1);
            }));
        }

        public void WriteRecord(string userName, int location, int count)
        {
            // Records go to their own URL with a plain form that has no action field.
            WWWForm form = new WWWForm();
            form.AddField("id", Game.StorageManager.GetUserManager().GetPlayerId().ToString());
            form.AddField("name", userName);
            form.AddField("level", Game.GetPlayerStats().GetLevel());
            form.AddField("avatar", Game.GetPlayerStats().GetAvatar());
            form.AddField("location", location);
            form.AddField("count", count);
            StartCoroutine(CorRequest(GameConst.RECORD_URL, form, delegate(string text)
            {
                // The re-read starts before the written message is sent, so listeners may still
                // see the old records until it finishes.
                StartCoroutine(CorReadRecords());
                MessageSender.SendRecordWrittenMessage(-1);
            }, delegate
            {
                MessageSender.SendRecordWrittenMessage(1);
            }));
        }

        // records of the player and friends, then the tops
        private IEnumerator CorReadRecords()
        {
            WWWForm form = new WWWForm();
            form.AddField("id", Game.StorageManager.GetUserManager().GetPlayerId().ToString());
            yield return StartCoroutine(CorRequest(GameConst.READ_RECORDS_URL, form, delegate(string text)
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external resources referenced by the reply's XML are not
                // fetched.
                doc.XmlResolver = null;
                doc.LoadXml(text);
                // The manager is replaced rather than added to, so records from an earlier read
                // don't pile up. A failed read keeps the previous manager.
                recordsManager = new RecordsManager();
                recordsManager.AddRecords(new RecordsParser().Read(doc.DocumentElement));
            }, delegate { }));

            form = new WWWForm();
            form.AddField("id", Game.StorageManager.GetUserManager().GetPlayerId().ToString());
            // Tops are requested only after the records request has finished. A failure keeps the
            // old top manager.
            yield return StartCoroutine(CorRequest(GameConst.TOP_URL, form, delegate(string text)
            {
                topManager = new TopDataParser().GetManager(text);
            }, delegate { }));
        }

        #endregion

        #region Time and dates

        public void GetActualTime(Action<double> callback)
        {
            StartCoroutine(CorRequest(GameConst.ACTUAL_TIME_URL, null, delegate(string text)
            {
                // The trimmed reply is parsed with invariant culture, so "12.5" reads with a dot
                // on any device locale. A transport failure passes 0.
                callback(double.Parse(text.Trim(), CultureInfo.InvariantCulture));
            }, delegate
            {
                callback(0);
            }));
        }

        public void RefreshBankBonusTime()
        {
            // Start and end dates are read by two concurrent requests, each saved under its own
            // key.
            StartCoroutine(CorReadDate(GameConst.BANK_BONUS_START_DATE_URL, GameConst.BANK_BONUS_START_OF_DATE_KEY));
            StartCoroutine(CorReadDate(GameConst.BANK_BONUS_DATE_URL, GameConst.BANK_BONUS_END_OF_DATE_KEY));
        }

        public void RefreshDiscountTime()
        {
            StartCoroutine(CorReadDate(GameConst.DISCOUNT_START_DATE_URL, GameConst.DISCOUNT_START_OF_DATE_KEY));
            StartCoroutine(CorReadDate(GameConst.DISCOUNT_DATE_URL, GameConst.DISCOUNT_END_OF_DATE_KEY));
        }

        private IEnumerator CorReadDate(string url, string key)
        {
            yield return StartCoroutine(CorRequest(url, null, delegate(string text)
            {
                // Stored as the DateTime's default string. A failed request leaves the key as it
                // was.
                SaveManager.SetString(key, DateTime.Parse(text.Trim(), CultureInfo.InvariantCulture).ToString(), true);
            }, delegate { }));
        }

        #endregion

        #region Requests

        private WWWForm MainForm(string action)
        {
            WWWForm form = new WWWForm();
            form.AddField("action", action);
            return form;
        }

        private IEnumerator CorRequest(string url, WWWForm form, Action<string> success, Action fail)
        {
            // A null form makes a GET request; a form makes a POST.
            WWW www = form != null ? new WWW(url, form) : new WWW(url);
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                // The flag is written before the callback runs, so callbacks already see the new
                // value.
                internetAccess = true;
                success(www.text);
            }
            else
            {
                // Errors are logged with the URL, then fail runs.
                internetAccess = false;
                Debug.Log("NetworkSystem : " + url + " : " + www.error);
                fail();
            }
        }

        #endregion
    }
}
