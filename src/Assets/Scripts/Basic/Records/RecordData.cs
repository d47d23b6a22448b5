/*
 * Holds one player's result on one location: the user id, name, avatar, location id and a count.
 * The records manager raises that count only when a larger value arrives. Public fields and a
 * parameterless constructor let the records manager build copies with an object initializer. The
 * five-argument constructor is used by the XML parser and when a record is seeded for each
 * location. Every field has a getter, and only the count has a setter.
 */
using UnityEngine;

namespace Veltafen.Data
{
    /// <summary>
    /// Данные для записи результата на локации
    /// </summary>
    public class RecordData
    {
        public long userId;
        public int locationId;
        public string userName;
        public int userAvatar;
        public int count;

        //для сериализации
        public RecordData()
        {
            // Fixed defaults for every field; the object initializer in the records manager's
            // GetSaveable overwrites all five of them.
            userId = -1;
            userName = "default";
            locationId = 0;
            userAvatar = 4;
            count = 142;
        }

        
        /// <summary>
        /// конструктор.
        /// </summary>
        /// <param name="userId">Идентификатор игрока.</param>
        /// <param name="userName">Имя игрока.</param>
        /// <param name="locationId">Идентификатор локации.</param>
        /// <param name="userAvatar">Аватар игрока.</param>
        /// <param name="count">Время.</param>
        public RecordData(long userId, string userName, int locationId, int userAvatar, int count)
        {
            this.userId = userId;
            this.userName = userName;
            this.locationId = locationId;
            this.userAvatar = userAvatar;
            this.count = count;
        }

        //getters and setters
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

        public int GetCount()
        {
            return count;
        }

        /// <summary>
        /// Stores the value without comparing it; AddRecord in the records manager calls this only
        /// when the new count is larger than the stored one.
        /// </summary>
        public void SetCount(int count)
        {
            this.count = count;
        }

        public override string ToString()
        {
            // The avatar is left out of the text.
            return string.Format("[RecordData] user id: {0} user name {1} location {2} count {3}",
                userId, userName, locationId, count);
        }
    }
}
