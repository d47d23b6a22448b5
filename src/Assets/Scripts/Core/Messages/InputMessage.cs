/*
 * Broadcasts game events by calling a method directly on every handler object of a given type.
 * Each Send method fetches the current handlers through SceneUtils.FindObjectsOfType on every
 * call, so the receivers are whatever that lookup returns at that moment; nothing is cached or
 * queued. Where a message has an outcome, one branch is chosen for all handlers: an error code
 * below zero, non-null data or non-negative ids select the success callback, otherwise the failure
 * callback runs. Calls are synchronous and follow array order, and an exception from one handler
 * leaves the handlers after it without the message.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen
{
    public static class MessageSender
    {
        /// <summary>
        /// pos is forwarded unchanged, so its coordinate space is whatever the caller uses.
        /// </summary>
        public static void SendOnTapMessage(Vector2 pos)
        {
            // Looked up again on each send; an empty result means the tap reaches no one and
            // nothing else happens.
            InputHandler[] handlers = SceneUtils.FindObjectsOfType<InputHandler>();
            for(int i = 0; i < handlers.Length; i++)
            {
                handlers[i].OnTap(pos);
            }
        }

        public static void SendSearchableActivateMessage(string elementId)
        {
            SearchableActivateHandler[] handlers = SceneUtils.FindObjectsOfType<SearchableActivateHandler>();
            for(int i = 0; i < handlers.Length; i++)
            {
                handlers[i].OnActivate(elementId);
            }
        }

        /// <summary>
        /// Same pattern as the activate message but for taking a searchable element; both forward
        /// the element id string as given, with no check for null or empty.
        /// </summary>
        public static void SendSearchableTakeMessage(string elementId)
        {
            SearchableTakeHandler[] handlers = SceneUtils.FindObjectsOfType<SearchableTakeHandler>();
            for(int i = 0; i < handlers.Length; i++)
            {
                handlers[i].OnTake(elementId);
            }
        }

        /// <summary>
        /// No failure branch: every GameStateChangedHandler receives param as given.
        /// </summary>
        public static void SendGameStateChangedMessage(GameStateParam param)
        {
            GameStateChangedHandler[] handlers = SceneUtils.FindObjectsOfType<GameStateChangedHandler>();
            for(int i = 0; i < handlers.Length; i++)
            {
                handlers[i].OnGameStateChanged(param);
            }
        }

        public static void SendPlayerStatsChangedMessage(PlayerAPI.PlayerStatsParam param)
        {
            PlayerStatsChangedHandler[] handlers = SceneUtils.FindObjectsOfType<PlayerStatsChangedHandler>();
            for(int i = 0; i < handlers.Length; i++)
            {
                handlers[i].OnPlayerStatsChanged(param);
            }
        }

        /// <summary>
        /// This element-level count message and the collection-level one below go to different
        /// handler types; both forward id and count without range checks.
        /// </summary>
        public static void SendPlayerCollectionElementChangedCountMessage(string id, int count)
        {
            PlayerCollectionElementCountChangedHandler[] handlers = SceneUtils.FindObjectsOfType<PlayerCollectionElementCountChangedHandler>();
            for(int i = 0; i < handlers.Length; i++)
            {
                handlers[i].OnPlayerCollectionElementChangedCount(id, count);
            }
        }

        public static void SendPlayerCollectionChangedCountMessage(string id, int count)
        {
            PlayerCollectionChangedHandler[] handlers = SceneUtils.FindObjectsOfType<PlayerCollectionChangedHandler>();

            for(int i = 0; i < handlers.Length; i++)
            {
                handlers[i].OnCollectionCountChangedHandler(id, count);
            }
        }

        /// <summary>
        /// id, count and type are passed through unchanged; no validation happens here.
        /// </summary>
        public static void SendPlayerInventoryItemChangedCountMessage(string id, int count, InventoryItemType type)
        {
            PlayerInventoryItemsChangedCount[] handlers = SceneUtils.FindObjectsOfType<PlayerInventoryItemsChangedCount>();

            for(int i = 0; i < handlers.Length; i++)
            {
                handlers[i].OnInventoryItemChangedCount(id, count, type);
            }
        }

        public static void SendRandomUsersReceivedMessage(List<Data.UserData> users)
        {
            RandomUsersReceivedHandler[] handlers = SceneUtils.FindObjectsOfType<RandomUsersReceivedHandler>();

            // A null list marks a failed request and each handler gets OnRandomUsersReceivedFail.
            // An empty but non-null list still counts as success and reaches
            // OnRandomUsersReceived.
            if(users == null)
            {
                for(int i = 0; i < handlers.Length; i++)
                {
                    handlers[i].OnRandomUsersReceivedFail();
                }
                
            }
            else
            {
                for (int i = 0; i < handlers.Length; i++)
                {
                    handlers[i].OnRandomUsersReceived(users);
                }
            }
        }

        public static void SendWallReceivedMessage(Network.Wall w)
        {
            WallReceivedHandler[] handlers = SceneUtils.FindObjectsOfType<WallReceivedHandler>();
            // Success is decided only by whether the wall is null; the failure callback receives
            // no argument.
            if (w != null)
            {
                foreach (WallReceivedHandler h in handlers)
                {
                    h.OnWallReceivedSuccess(w);
                }
            }
            else
            {
                foreach (WallReceivedHandler h in handlers)
                {
                    h.OnWallReceivedFailed();
                }
            }
        }

        public static void SendWallEntryAddedMessage(Network.IWallEntry we)
        {
            WallEntryAddedHandler[] handlers = SceneUtils.FindObjectsOfType<WallEntryAddedHandler>();

            // Same null test as the wall message: any non-null entry is delivered as added, and
            // null sends OnWallEntryAddedFail to every handler.
            if (we != null)
            {
                foreach (WallEntryAddedHandler h in handlers)
                {
                    h.OnWallEntryAdded(we);
                }
            }
            else
            {
                foreach (WallEntryAddedHandler h in handlers)
                {
                    h.OnWallEntryAddedFail();
                }
            }
        }

        public static void SendWallEntryDeletedMessage(long wallId, long msgId)
        {
            WallEntryDeletedHandler[] handlers = SceneUtils.FindObjectsOfType<WallEntryDeletedHandler>();

            // Both ids must be zero or more for success. For example, wallId 7 with msgId -1 sends
            // OnWallEntryDeletedFail, and the ids are not passed to the failure callback.
            if (wallId >= 0 && msgId >= 0)
            {
                foreach (WallEntryDeletedHandler h in handlers)
                {
                    h.OnWallEntryDeleted(wallId, msgId);
                }
            }
            else
            {
                foreach (WallEntryDeletedHandler h in handlers)
                {
                    h.OnWallEntryDeletedFail();
                }
            }
        }

        public static void SendFriendAddedCodeMessage(Data.UserData data, int errorCode)
        {
            FriendCodeAddedHandler[] handlers = SceneUtils.FindObjectsOfType<FriendCodeAddedHandler>();

            // A negative errorCode means success: -1 sends data to OnFriendAdded, while 0 or any
            // positive code goes to OnError, so 0 counts as an error. data is not checked for null
            // on the success path.
            if (errorCode < 0)
            {
                foreach (FriendCodeAddedHandler h in handlers)
                {
                    h.OnFriendAdded(data);
                }
            }
            else
            {
                foreach (FriendCodeAddedHandler h in handlers)
                {
                    h.OnError(errorCode);
                }
            }
        }

        public static void RequestSendedMessage(RequestSendedHandler.RequestData data, int errorCode)
        {
            RequestSendedHandler[] handlers = SceneUtils.FindObjectsOfType<RequestSendedHandler>();

            // Here success depends on data alone: non-null data goes to OnRequestSended even when
            // errorCode is zero or positive, and errorCode is used only on the failure path.
            if (data != null)
            {
                foreach (RequestSendedHandler h in handlers)
                {
                    h.OnRequestSended(data);
                }
            }
            else
            {
                foreach (RequestSendedHandler h in handlers)
                {
                    h.OnRequestSendedFail(errorCode);
                }
            }
        }

        public static void SendGiftSendedMessage(GiftSendedHandler.MessageData data, int errorCode)
        {
            Debug.Log("MessageSender : CorGiftSendedMessage ");

            GiftSendedHandler[] handlers = SceneUtils.FindObjectsOfType<GiftSendedHandler>();

            // As in RequestSendedMessage, the branch depends on data, and errorCode reaches
            // handlers only when data is null.
            if (data != null)
            {
                Debug.Log("MessageSender : SendGiftSendedMessage : Data not null");
                // Counts the handlers only for the log line; the result equals handlers.Length.
                int l = 0;
                foreach(GiftSendedHandler h in handlers)
                {
                    l++;
                }
                Debug.Log("MessageSender : SendGiftSendedMessage : Counth = " + l);
                foreach(GiftSendedHandler h in handlers)
                {
                    Debug.Log("MessageSender : SendGiftSendedMessage  h.OnGiftSended");
                    h.OnGiftSended(data);
                }
            }
            else
            {
                Debug.Log("MessageSender : CorGiftSendedMessage : Data null");
                foreach (GiftSendedHandler h in handlers)
                {
                    h.OnGiftSendedFail(errorCode);
                }
            }
        }

        /// <summary>
        /// No outcome check; q is forwarded as given, even if null.
        /// </summary>
        public static void SendQuestStartedMessage(Quests.Quest q)
        {
            QuestStartedHandler[] handlers = SceneUtils.FindObjectsOfType<QuestStartedHandler>();
            foreach (QuestStartedHandler h in handlers)
            {
                h.OnQuestStarted(q);
            }
        }


        public static void SendQuestCompletedMessage(Quests.Quest q)
        {
            QuestCompletedHandler[] handlers = SceneUtils.FindObjectsOfType<QuestCompletedHandler>();
            foreach (QuestCompletedHandler qh in handlers)
            {
                qh.OnQuestCompleted(q);
            }
        }

        public static void SendGiftsReceivedMessage(List<Network.GiftData> gifts,int errorCode)
        {
            GiftsReceivedHandler[] handlers = SceneUtils.FindObjectsOfType<GiftsReceivedHandler>();

            // Only errorCode chooses the branch, so on success gifts is passed as is, whether
            // null, empty or filled.
            if (errorCode < 0)
            {
                foreach(GiftsReceivedHandler h in handlers)
                {
                    h.OnGiftsReceived(gifts);
                }
            }
            else
            {
                foreach (GiftsReceivedHandler h in handlers)
                {
                    h.OnGiftsReceivedFailed(errorCode);
                }
            }
        }

        public static void SendGiftTakenMessage(Network.GiftData data, int error)
        {
            TakeGiftHandler[] handlers = SceneUtils.FindObjectsOfType<TakeGiftHandler>();
            // An error below zero means the gift was taken: with -1, OnGiftTaken gets data; with
            // 3, OnGiftTakenFail gets 3 and data is not passed on.
            if(error < 0)
            { 
                foreach(TakeGiftHandler h in handlers)
                {
                    h.OnGiftTaken(data); 
                }
            }
            else
            {
                foreach (TakeGiftHandler h in handlers)
                {
                    h.OnGiftTakenFail(error);
                }
            }
        }

        public static void SendTakeAllGiftsMessage(int error)
        {
            TakeAllGiftsHandler[] handlers = SceneUtils.FindObjectsOfType<TakeAllGiftsHandler>();
            // Success carries no data; only the error code decides which callback runs.
            if(error < 0)
            {
                foreach(TakeAllGiftsHandler h in handlers)
                {
                    h.OnAllGiftsTaken();
                }
            }
            else
            {
                foreach (TakeAllGiftsHandler h in handlers)
                {
                    h.OnAllGiftsTakeFail(error);
                }
            }
        }

        /// <summary>
        /// duration is forwarded unchanged; this method neither reads nor checks it.
        /// </summary>
        public static void SendSearchTimerCompletedMessage(float duration)
        {
            SearchTimerCompletedHandler[] handlers = SceneUtils.FindObjectsOfType<SearchTimerCompletedHandler>();
            foreach(SearchTimerCompletedHandler h in handlers)
            {
                h.OnTimerCompleted(duration);
            }
        }

        public static void SendRecordWrittenMessage(int error)
        {
            RecordWrittenHandler[] handlers = SceneUtils.FindObjectsOfType<RecordWrittenHandler>();
            // Same rule as the gift messages: a negative error means success, and the success
            // callback takes no arguments.
            if(error < 0)
            {
                foreach(RecordWrittenHandler h in handlers)
                {
                    h.OnRecordWritten();
                }
            }
            else
            {
                foreach(RecordWrittenHandler h in handlers)
                {
                    h.OnRecordWrittenFail(error);
                }
            }
        }

        public static void SendPlayerWrittenMessage(int error)
        {
            PlayerWrittenHandler[] handlers = SceneUtils.FindObjectsOfType<PlayerWrittenHandler>();
            // Same negative-means-success rule as the record message, with the user callbacks.
            if(error < 0)
            {
                foreach(PlayerWrittenHandler h in handlers)
                {
                    h.OnUserWritten();
                }
            }
            else
            {
                foreach(PlayerWrittenHandler h in handlers)
                {
                    h.OnUserWritenFail(error);
                }
            }
        }

        public static void SendNewsReceivedMessage(List<Network.NewsData> news, int error)
        {
            NewsReceivedHandler[] handlers = SceneUtils.FindObjectsOfType<NewsReceivedHandler>();
            // On success news goes to handlers as is, including null; on failure only the error
            // code is sent.
            if(error < 0)
            {
                foreach(NewsReceivedHandler h in handlers)
                {
                    h.OnNewsReceived(news);
                }
            }
            else
            {
                foreach(NewsReceivedHandler h in handlers)
                {
                    h.OnNewsReceivedFail(error);
                }
            }
        }

        /// <summary>
        /// Both room numbers are forwarded unchanged, current first and target second.
        /// </summary>
        public static void SendRoomWillBeChangedHandler(int current, int target)
        {
            RoomWillBeChangedHandler[] handlers = SceneUtils.FindObjectsOfType<RoomWillBeChangedHandler>();
            foreach(RoomWillBeChangedHandler h in handlers)
            {
                h.OnRoomWillBeChanged(current, target);
            }
        }

        public static void SendExistUserMessage(long user, int status, int error)
        {
            ExistUserHandler[] handlers = SceneUtils.FindObjectsOfType<ExistUserHandler>();
            // On success both user and status go to OnExistUser; on failure handlers receive only
            // the error code.
            if(error < 0)
            {
                foreach(ExistUserHandler h in handlers)
                {
                    h.OnExistUser(user, status);
                }
            }
            else
            {
                foreach(ExistUserHandler h in handlers)
                {
                    h.OnExistUserRequestError(error);
                }
            }
        }

        public static void SendActiveBonusAddedMessage(ActiveBonusInfo info)
        {
            // Added and removed bonus notices use different handler types, and each send searches
            // only for its own type.
            ActiveBonusAddedHandler[] handlers = SceneUtils.FindObjectsOfType<ActiveBonusAddedHandler>();
            foreach(ActiveBonusAddedHandler h in handlers)
            {
                h.OnBonusAdded(info);
            }
        }

        public static void SendActiveBonusRemovedMessage(ActiveBonusInfo info)
        {
            ActiveBonusRemovedHandler[] handlers = SceneUtils.FindObjectsOfType<ActiveBonusRemovedHandler>();
            foreach(ActiveBonusRemovedHandler h in handlers)
            {
                h.OnActiveBonusRemoved(info);
            }
        }

        public static void SendDisableIntervalReceivedMessage(float f)
        {
            // The log runs before the lookup, so the line appears even when no handler exists.
            Debug.Log("MessageSender : SendDisableIntervalReceivedMessage : f : " + f);

            DisableIntervalReceivedHandler[] handlers = SceneUtils.FindObjectsOfType<DisableIntervalReceivedHandler>();
            foreach(DisableIntervalReceivedHandler h in handlers)
            {
                h.OnDisableIntervalReceived(f);
            }
        }

        public static void SendPlayerCollectionElementAddedMessage(string elementId, int count)
        {
            // This message goes to PlayerCollectionElementAddedHandler, a separate list from the
            // one reached by SendPlayerCollectionElementChangedCountMessage.
            PlayerCollectionElementAddedHandler[] handlers = SceneUtils.FindObjectsOfType<PlayerCollectionElementAddedHandler>();
            foreach(PlayerCollectionElementAddedHandler h in handlers)
            {
                h.OnPlayerCollectionElementAdded(elementId, count);
            }
        }

        public static void SendRoomStateChangedMessage(int locationId, bool isOpened)
        {
            // locationId and isOpened are forwarded together; there is no failure path.
            RoomStateChangedHandler[] handlers = SceneUtils.FindObjectsOfType<RoomStateChangedHandler>();
            for(int i = 0; i < handlers.Length; i++)
            {
                handlers[i].OnRoomStateChanged(locationId, isOpened);
            }
        }

        public static void SendKilledEnemyMessage(string enemyId)
        {
            EnemyKilledHandler[] handlers = SceneUtils.FindObjectsOfType<EnemyKilledHandler>();
            foreach(EnemyKilledHandler h in handlers)
            {
                h.OnEnemyKilled(enemyId);
            }
        }

        public static void SendCompletedHandlerSettedMessage(long wallId, long entryId)
        {
            // Both ids are sent without the non-negative check used by
            // SendWallEntryDeletedMessage, so negative values reach handlers unchanged.
            RequestCompletedStatusSettedHandler[] handlers = SceneUtils.FindObjectsOfType<RequestCompletedStatusSettedHandler>();
            foreach(RequestCompletedStatusSettedHandler h in handlers)
            {
                h.OnCompletedStatusSetted(wallId, entryId);
            }
        }

        public static void SendNetworkErrorMessage(NetworkErrorType et)
        {
            // The error type itself is the message; every NetworkErrorHandler is called, and there
            // is no success counterpart.
            NetworkErrorHandler[] handlers = SceneUtils.FindObjectsOfType<NetworkErrorHandler>();
            foreach(NetworkErrorHandler h in handlers)
            {
                h.OnNetworkError(et);
            }
        }

        public static void StorySetWasCharged(string setid)
        {
            StorySetWasChargedHandler[] handlers =  SceneUtils.FindObjectsOfType<StorySetWasChargedHandler>();
            foreach(StorySetWasChargedHandler h in handlers)
            {
                h.OnStorySetWasCharged(setid);
            }
        }

        public static void SendGameModeChangedMessage(GameMode nm, GameMode om)
        {
            // Argument order is new mode then old mode; since both have type GameMode, swapping
            // them at a call site would still compile.
            GameModeChangedHandler[] handlers = SceneUtils.FindObjectsOfType<GameModeChangedHandler>();
            foreach(GameModeChangedHandler h in handlers)
            {
                h.OnGameModeChanged(nm, om);
            }
        }

        public static void SendPlayerSilverAddedMessage(int c)
        {
            // Silver, gold, tool, bonus and food additions each have their own handler type, and
            // the count c is passed as given, including zero or negative values.
            PlayerSilverAddedHandler[] handlers = SceneUtils.FindObjectsOfType<PlayerSilverAddedHandler>(); 
            foreach(PlayerSilverAddedHandler h in handlers)
            {
                h.OnPlayerSilverAdded(c);
            }
        }

        public static void SendPlayerGoldAddedMessage(int c)
        {
            PlayerGoldAddedHandler[] handlers = SceneUtils.FindObjectsOfType<PlayerGoldAddedHandler>();
            foreach(PlayerGoldAddedHandler h in handlers)
            {
                h.OnPlayerGoldAdded(c);
            }
        }

        public static void SendToolAddedMessage(string tid, int c)
        {
            ToolAddedHandler[] handlers = SceneUtils.FindObjectsOfType<ToolAddedHandler>();
            foreach(ToolAddedHandler h in handlers)
            {
                h.OnToolAdded(tid, c);
            }
        }

        public static void SendBonusAddedMessage(string bid, int c)
        {
            // BonusAddedHandler is separate from ActiveBonusAddedHandler above; it receives a
            // bonus id and a count instead of an ActiveBonusInfo.
            BonusAddedHandler[] handlers = SceneUtils.FindObjectsOfType<BonusAddedHandler>();
            foreach(BonusAddedHandler h in handlers)
            {
                h.OnBonusAdded(bid, c);
            }
        }

        public static void SendFoodAddedMessage(string fid, int c)
        {
            FoodAddedHandler[] handlers = SceneUtils.FindObjectsOfType<FoodAddedHandler>();
            foreach(FoodAddedHandler h in handlers)
            {
                h.OnFoodAdded(fid, c);
            }
        }

        public static void SendAchievmentRankChangedMessage(string achievmentId, int oldRank, int newRank)
        {
            // Both ranks are sent, so a handler sees the change itself: going from rank 2 to 3
            // delivers oldRank 2 and newRank 3.
            AchievmentRankChangedHandler[] handlers = SceneUtils.FindObjectsOfType<AchievmentRankChangedHandler>();
            foreach(AchievmentRankChangedHandler h in handlers)
            {
                h.OnAchievmentRankChanged(achievmentId, oldRank, newRank);
            }
        }

        public static void SendQuestAcceptedStateChanged(Quests.Quest quest)
        {
            // The accepted-state, reset and stage-change notices for a quest each use their own
            // handler type, and each passes the quest as given, with no state check here.
            QuestAcceptedStateChangedHandler[] handlers = SceneUtils.FindObjectsOfType<QuestAcceptedStateChangedHandler>();
            foreach (QuestAcceptedStateChangedHandler h in handlers)
            {
                h.OnAccepetedQuestStateChanged(quest);
            }
        }

        public static void SendQuestResettedMessage(Quests.Quest quest)
        {
            QuestResettedHandler[] handlers = SceneUtils.FindObjectsOfType<QuestResettedHandler>();
            foreach(QuestResettedHandler h in handlers)
            {
                h.OnQuestResetted(quest);
            }
        }

        public static void SendQuestStageChangedMessage(Quests.Quest quest)
        {
            QuestStageChangedHandler[] handlers = SceneUtils.FindObjectsOfType<QuestStageChangedHandler>();
            foreach(QuestStageChangedHandler h in handlers)
            {
                h.OnQuestStageChanged(quest);
            }
        }

        public static void SendLocationModeChangedMessage(int locationId, int locationMode)
        {
            // locationMode is a plain int here; this method assigns it no meaning and passes it on
            // unchanged.
            LocationModeHandler[] handlers = SceneUtils.FindObjectsOfType<LocationModeHandler>();
            foreach(LocationModeHandler h in handlers)
            {
                h.OnLocationModeChanged(locationId, locationMode);
            }
        }

        public static void SendCollectionsLoadedMessage()
        {
            // The log call sits inside the loop, so one line is written per
            // CollectionsLoadedHandler found, and none when the lookup returns nothing.
            CollectionsLoadedHandler[] handlers = SceneUtils.FindObjectsOfType<CollectionsLoadedHandler>();
            foreach(CollectionsLoadedHandler h in handlers)
            {
                Debug.Log("SendCollectionsLoadedMessage");
                h.OnCollectionsLoaded();
            }
        }
    }
}
