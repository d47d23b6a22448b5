/*
 * Turns XML text returned by the server into game objects: a ServerInfo bundle, lists of users, a
 * Wall of message and request entries, a friend list and a standalone GameInfo. Each parser loads
 * the text into its own XmlDocument and walks only the document's top-level nodes, looking for one
 * expected root element and then its direct children. Every parser that meets a user element
 * converts it through XmlUserDataReader, so they all require the same user attributes. No parser
 * keeps state between calls. NetworkSettings only hands out fixed static values.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using Veltafen.Data;
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.Network.Data;


namespace Veltafen.Network
{
    /// <summary>
    /// Result of ServerInfoParser. Player stays null when the response has no user element, Friends
    /// is an empty list rather than null, and GameInfomation holds zeros when no game_info element
    /// is present.
    /// </summary>
    public class ServerInfo
    {
        public UserData Player { get; set; }

        public List<UserData> Friends { get; set; }

        public GameInfo GameInfomation { get; set; }
    }

    /// <summary>
    /// Both values default to 0 when the parsers that build this object find no game_info element.
    /// </summary>
    public class GameInfo
    {
        public int StockEnabled { get; set; }
        public int GameVersion { get; set; }
    }

    public class ServerInfoParser : ITextParser<ServerInfo>
    {

        /// <summary>
        /// Null or empty text returns null before any XML work; any other text must be well-formed
        /// XML or LoadXml throws.
        /// </summary>
        public ServerInfo Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources such as DTDs referenced by the response are not
            // fetched while loading.
            doc.XmlResolver = null;
            doc.LoadXml(text);

            UserData user = null;
            List<UserData> friends = new List<UserData>();
            GameInfo gameInfo = new GameInfo();

            XmlUserDataReader udReader = new XmlUserDataReader();

            // doc.ChildNodes holds only top-level nodes, such as the declaration and the root
            // element, so base_info must be the root; a base_info nested deeper is never seen.
            foreach (XmlNode childNode in doc.ChildNodes)
            {
                if (childNode.Name == "base_info")
                {

                    foreach (XmlNode u in childNode.ChildNodes)
                    {
                        if (u.Name == "user")
                        {
                            // When several user elements appear, each overwrites the previous one
                            // and the last one becomes Player.
                            user = udReader.Read(u);
                        }
                        if (u.Name == "friends")
                        {
                            foreach (XmlNode fu in u.ChildNodes)
                            {
                                if (fu.Name == "user")
                                {
                                    friends.Add(udReader.Read(fu));
                                }
                            }
                        }
                        if (u.Name == "game_info")
                        {
                            // A missing attribute makes the indexer return null, so the .Value
                            // access throws, as does non-numeric text; either way the whole parse
                            // fails instead of defaulting.
                            int stockEnabled = int.Parse(u.Attributes["stock_enabled"].Value);
                            int gVersion = int.Parse(u.Attributes["game_version"].Value);
                            // Replaces the default all-zero GameInfo; a later game_info element
                            // would replace this one in turn.
                            gameInfo = new GameInfo()
                            {
                                StockEnabled = stockEnabled,
                                GameVersion = gVersion
                            };
                        }
                    }
                }
            }

            return new ServerInfo()
            {
                Player = user,
                Friends = friends,
                GameInfomation = gameInfo
            };
        }

    }

    /// <summary>
    /// Has no empty-text guard, unlike ServerInfoParser, so empty text reaches LoadXml and throws.
    /// A root element other than random_users yields an empty list.
    /// </summary>
    public class RandomUsersParser : ITextParser<List<UserData>>
    {
        public List<UserData> Parse(string text)
        {
            XmlUserDataReader udReader = new XmlUserDataReader();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(text);
            List<UserData> users = new List<UserData>();
            foreach (XmlNode childNode in doc.ChildNodes)
            {
                if (childNode.Name == "random_users")
                {
                    foreach (XmlNode uNode in childNode.ChildNodes)
                    {
                        if (uNode.Name == "user")
                        {
                            users.Add(udReader.Read(uNode));
                        }
                    }
                }
            }
            return users;
        }
    }

    /// <summary>
    /// Same walk as RandomUsersParser, but the root element must be named users; any other root
    /// gives an empty list.
    /// </summary>
    public class UsersParser : ITextParser<List<UserData>>
    {

        public List<UserData> Parse(string text)
        {
            XmlUserDataReader udReader = new XmlUserDataReader();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(text);
            List<UserData> users = new List<UserData>();
            foreach (XmlNode childNode in doc.ChildNodes)
            {
                if (childNode.Name == "users")
                {
                    foreach (XmlNode uNode in childNode.ChildNodes)
                    {
                        if (uNode.Name == "user")
                        {
                            users.Add(udReader.Read(uNode));
                        }
                    }
                }
            }
            return users;
        }
    }

    public class XmlUserDataReader
    {

        /// <summary>
        /// id, name, level and avatar_id are required: a missing one throws when .Value is read,
        /// and the numbers go through Parse, which throws on bad text. For example, a user with id
        /// 7, name A, level 3 and avatar_id 2 and no wishlist becomes UserData(7, "A", 3, 2, "").
        /// </summary>
        public UserData Read(XmlNode uNode)
        {
            long id = long.Parse(uNode.Attributes["id"].Value);
            string name = uNode.Attributes["name"].Value;
            int level = int.Parse(uNode.Attributes["level"].Value);
            int avatar = int.Parse(uNode.Attributes["avatar_id"].Value);

            string wishlistStr = string.Empty;

            // wishlist is optional, so it is found by scanning the attributes instead of through
            // the indexer; when it is absent the empty string is passed on.
            foreach (XmlAttribute attribute in uNode.Attributes)
            {
                if (attribute.Name == "wishlist")
                {
                    wishlistStr = attribute.Value;
                }
            }

            return new UserData(id, name, level, avatar, wishlistStr);
        }
    }

    public class WallParser
    {

        /// <summary>
        /// Reads wall entries and requests from a data root element into one list, in document
        /// order. The same kind of text can also be passed to GetFriends, which parses it
        /// separately.
        /// </summary>
        public Wall GetWall(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(text);
            List<IWallEntry> entries = new List<IWallEntry>();
            // Stays 0 when the document has no wall element. With several wall elements, the
            // returned Wall takes the last id, while each message entry keeps the id that was
            // current when it was read.
            long wallId = 0;
            foreach (XmlNode childNode in doc.ChildNodes)
            {
                if (childNode.Name == "data")
                {
                    foreach (XmlNode dataNode in childNode.ChildNodes)
                    {
                        if (dataNode.Name == "wall")
                        {
                            wallId = long.Parse(dataNode.Attributes["wall_id"].Value);

                            foreach (XmlNode entryNode in dataNode.ChildNodes)
                            {
                                if (entryNode.Name == "entry")
                                {
                                  
                                    long senderId = long.Parse(entryNode.Attributes["sender_id"].Value);
                                    string senderName = entryNode.Attributes["sender_name"].Value;
                                    int senderLevel = int.Parse(entryNode.Attributes["sender_level"].Value);
                                    int senderAvatar = int.Parse(entryNode.Attributes["sender_avatar"].Value);
                                    long messageId = long.Parse(entryNode.Attributes["message_id"].Value);
                                    string entryText = entryNode.Attributes["text"].Value;

                                    IMessage message = new Message(messageId, entryText);
                                    // Message entries carry the enclosing wall's id and their
                                    // sender details, all read from this entry's own attributes.
                                    IWallEntry entry = new MessageWallEntry(wallId, senderId, message, senderName, senderLevel, senderAvatar);
                                    entries.Add(entry);
                                }
                            }

                        }

                        if (dataNode.Name == "requests")
                        {
                            foreach (XmlNode requestNode in dataNode.ChildNodes)
                            {
                                if (requestNode.Name == "request")
                                {
                                    long requestId = long.Parse(requestNode.Attributes["id"].Value);
                                    // Requests carry their own wall_id, which is stored as given
                                    // and is not checked against the enclosing wall's id.
                                    long rWallId = long.Parse(requestNode.Attributes["wall_id"].Value);
                                    long senderId = long.Parse(requestNode.Attributes["sender_id"].Value);
                                    int itemId = int.Parse(requestNode.Attributes["item_id"].Value);
                                    string itemRSId = requestNode.Attributes["item_game_id"].Value;
                                    long messageId = long.Parse(requestNode.Attributes["message_id"].Value);
                                    string messageText = requestNode.Attributes["message_text"].Value;
                                    // Sender details are read through extension helpers on XmlNode
                                    // instead of the indexer used for the other required
                                    // attributes.
                                    string senderName = requestNode.GetStringAttribute("sender_name");
                                    int senderLevel = requestNode.GetIntAttribute("sender_level");
                                    int senderAvatar = requestNode.GetIntAttribute("sender_avatar");

                                    Debug.Log(requestNode.Attributes["date"].Value);

                                    // Parsing with the invariant culture makes the date format
                                    // independent of the device's locale settings.
                                    DateTime date = DateTime.Parse(requestNode.Attributes["date"].Value, CultureInfo.InvariantCulture);
                                    int status = int.Parse(requestNode.Attributes["status"].Value);

                                    Message message = new Message(messageId, messageText);
                                    RequestItem item = new RequestItem(itemId, itemRSId);
                                    // Request entries go into the same list as message entries, so
                                    // the Wall holds both kinds behind IWallEntry.
                                    RequestWallEntry entry = new RequestWallEntry(requestId, rWallId, senderId, item, message, date, status, senderName, senderLevel, senderAvatar);
                                    entries.Add(entry);
                                }
                            }
                        }

                        if (dataNode.Name == "friends")
                        {

                        }
                    }
                }
            }

            return new Wall(wallId, entries);
        }

        /// <summary>
        /// Reads the friends section under the data root and converts each user child through the
        /// shared reader. Elements other than user inside friends are ignored.
        /// </summary>
        public List<UserData> GetFriends(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(text);
            List<UserData> friends = new List<UserData>();
            XmlUserDataReader reader = new XmlUserDataReader();
            foreach (XmlNode childNode in doc.ChildNodes)
            {
                if (childNode.Name == "data")
                {
                    foreach (XmlNode dataNode in childNode.ChildNodes)
                    {
                        if (dataNode.Name == "friends")
                        {
                            foreach (XmlNode fUser in dataNode.ChildNodes)
                            {
                                if (fUser.Name == "user")
                                {
                                    friends.Add(reader.Read(fUser));
                                }
                            }
                        }
                    }
                }
            }
            return friends;
        }
    }

    public class GameInfoRequestParser
    {
        /// <summary>
        /// Here game_info must be the root element itself, unlike ServerInfoParser, where it sits
        /// under base_info. The result is all zeros when the root has another name, and, as in the
        /// other parsers, a missing attribute throws.
        /// </summary>
        public GameInfo Parse(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(text);
            
            GameInfo gameInfo = new GameInfo();

            foreach (XmlNode childNode in doc.ChildNodes)
            {
                if (childNode.Name == "game_info")
                {
                    int stockEnabled = int.Parse(childNode.Attributes["stock_enabled"].Value);
                    int gVersion = int.Parse(childNode.Attributes["game_version"].Value);
                    gameInfo.StockEnabled = stockEnabled;
                    gameInfo.GameVersion = gVersion;
                }
            }

            return gameInfo;
        }
    }

    /// <summary>
    /// Holds its values in private static fields, so callers can only read them through the
    /// getters, and they are shared across the whole process.
    /// </summary>
    public class NetworkSettings
    {
        private static int updatePlayersInterval = 28800;

        //max number friends from whom need to recieve walls
        private static int maxNumberFriends = 20;

        //debug date time
        private static bool DebugDiscountTime = true;
        private static bool DebugBankBonusTime = true;

        public static int GetUpdatePlayersInterval()
        {
            return updatePlayersInterval;
        }

        public static int GetMaxNumberFriends()
        {
            return maxNumberFriends;
        }
    }
}
