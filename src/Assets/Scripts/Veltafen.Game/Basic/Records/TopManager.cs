/*
 * Parses a records XML document into two leaderboards and holds them: entries under all_records go
 * to one TopDataManager and entries under player_records to another. TopDataParser walks the
 * records element, then its all_records and player_records children, then each record element. It
 * builds a TopData for each record from its attributes. TopManager wraps the two lists and returns
 * the managers. Because each TopDataManager keeps the list passed in, the parser's lists become
 * the managers' storage.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Veltafen.DataResources;

namespace Veltafen
{
    public class TopManager
    {
        /// <summary>
        /// Leaderboard across all users, filled from all_records.
        /// </summary>
        private TopDataManager allUsersTopManager;
        /// <summary>
        /// The player's own entries, filled from player_records.
        /// </summary>
        private TopDataManager playerTopManager;

        public TopManager(List<TopData> allTops, List<TopData> playerTops)
        {
            allUsersTopManager = new TopDataManager(allTops);
            playerTopManager = new TopDataManager(playerTops);
        }

        public void Refresh(string data)
        {
        }

        //Get Methods

        public TopDataManager GetAllUsersTopManager()
        {
            return allUsersTopManager;
        }

        public TopDataManager GetPlayerTopManager()
        {
            return playerTopManager;
        }
    }

    public class TopDataParser
    {
        public TopManager GetManager(string xml)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops LoadXml from fetching external entities.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            List<TopData> allTops = new List<TopData>();
            List<TopData> playerTops = new List<TopData>();
            // Only a top-level element named records is read; if the root has any other name, both
            // lists stay empty and the managers hold no entries.
            foreach (XmlNode child in doc.ChildNodes)
            {
                if (child.Name == "records")
                {
                    foreach (XmlNode node in child.ChildNodes)
                    {
                        // The all_records and player_records checks are independent, so several
                        // sections of either kind append to the same list in document order.
                        if (node.Name == "all_records")
                        {
                            foreach (XmlNode record in node.ChildNodes)
                            {
                                if (record.Name == "record")
                                {
                                    // user_id is parsed directly with long.Parse, so a missing or
                                    // non-numeric attribute throws; the other values come through
                                    // the attribute helper extensions.
                                    long userID = long.Parse(record.Attributes["user_id"].Value);
                                    int locationID = record.GetIntAttribute("location_id");
                                    string userName = record.GetStringAttribute("user_name");
                                    int userLevel = record.GetIntAttribute("user_level");
                                    int userAvatar = record.GetIntAttribute("user_avatar");
                                    int userCount = record.GetIntAttribute("user_count");
                                    int topPosition = record.GetIntAttribute("top_position");
                                    allTops.Add(new TopData(userID, locationID, userName, userLevel, userAvatar, userCount,
                                        topPosition));
                                }
                            }
                        }
                        if (node.Name == "player_records")
                        {
                            foreach (XmlNode record in node.ChildNodes)
                            {
                                if (record.Name == "record")
                                {
                                    long userID = long.Parse(record.Attributes["user_id"].Value);
                                    int locationID = record.GetIntAttribute("location_id");
                                    string userName = record.GetStringAttribute("user_name");
                                    int userLevel = record.GetIntAttribute("user_level");
                                    int userAvatar = record.GetIntAttribute("user_avatar");
                                    int userCount = record.GetIntAttribute("user_count");
                                    int topPosition = record.GetIntAttribute("top_position");
                                    playerTops.Add(new TopData(userID, locationID, userName, userLevel, userAvatar, userCount,
                                        topPosition));
                                }
                            }
                        }
                    }
                }
            }
            // Each list is passed to a new TopDataManager, which keeps the reference rather than a
            // copy.
            return new TopManager(allTops, playerTops);
        }
    }
}
