/*
 * Declares wall contracts in Veltafen.Network: a generic text parser, wall entries, messages,
 * requests and entry types. An IWallEntry exposes its sender both as UserData and as separate
 * name, level and avatar values, and it holds an int status next to SetCompletedStatus.
 */
using LitJson;
using Veltafen.Data;
using Veltafen.PlayerAPI;
using Veltafen.WallApi;
using UnityEngine;

namespace Veltafen
{
    namespace Network
    {
        namespace Social
        {
        }

        public interface ITextParser<T>
        {
            T Parse(string text);
        }

        namespace JsonParsers
        {
        }

        public interface IWallEntry
        {
            long GetEntryId();
            long GetWallId();
            long GetSenderId();
            UserData GetSender();
            IMessage GetMessage();
            EntryType GetEntryType();

            void SetCompletedStatus();
            int GetStatus();
            string GetSenderName();
            int GetSenderLevel();
            int GetSenderAvatar();
        }
        public interface IMessage  
        {
            long GetId();
            string GetText();
        }
        public interface IRequest
        {
            RequestItem GetItem();
            int GetStatus();
        }
        /// <summary>
        /// Message and Request are 0 and 1 and Private is 2. This is a separate type from
        /// WallApi.MessageType, so moving a value between the two needs a cast.
        /// </summary>
        public enum EntryType
        {
            Message,
            Request,
            Private
        }
    }
}
