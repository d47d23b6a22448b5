/*
 * Holds one entry of a location leaderboard: the user's id, name, level and avatar, the count
 * reached on that location and the position in the top. The constructor sets every value, and
 * afterwards only the count can change, through SetUserCount. The top data manager calls that
 * setter when a larger count arrives. ToString prints id, location, count and position for
 * logging.
 */
using UnityEngine;
using System.Xml.Serialization;
using Veltafen.DataResources;

namespace Veltafen
{
    //типо "позиция в топе для данного id" 
    public class TopData
    {
        // fields

        private long userId;
        private int locationId;
        private string userName;
        private int userLevel;
        private int userAvatar;
        private int userCount;

        // field: top position
        private int topPosition;

        public TopData(long userId, int locationId, string userName, int userLevel,
            int userAvatar, int userCount, int topPosition)
        {
            this.userId = userId;
            this.locationId = locationId;
            this.userName = userName;
            this.userLevel = userLevel;
            this.userAvatar = userAvatar;
            this.userCount = userCount;
            this.topPosition = topPosition;
        }

        public long GetUserId()
        {
            return userId;
        }

        public int GetLocationId()
        {
            return locationId;
        }

        public string GetUserName()
        {
            return userName;
        }

        public int GetUserAvatar()
        {
            return userAvatar;
        }

        public int GetUserCount()
        {
            return userCount;
        }

        /// <summary>
        /// Overwrites without comparing; SetTop in the top data manager does the greater-than check
        /// before calling this.
        /// </summary>
        public void SetUserCount(int c)
        {
            userCount = c;
        }

        public int GetTopPosition()
        {
            return topPosition;
        }

        public void WriteRecord()
        {
        }

        public override string ToString()
        {
            return string.Format("user id: {0} loc id: {1} count: {2} top: {3}",
                userId, locationId, userCount, topPosition);
        }
    }
}
