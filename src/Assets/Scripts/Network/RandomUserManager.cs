using System.Collections.Generic;

using Veltafen.Data;
namespace Veltafen.Network
{
    /// <summary>
    /// Менеджер случайных игроков.
    /// </summary>
    public class RandomUserManager
    {
        private List<UserData> friends;
        private List<long> randomUsersIds;
        private List<UserData> randomUsers;

        private int randomTimer;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public RandomUserManager()
        {
            this.friends = null;
        }

        /// <summary>
        /// Установить друзей.
        /// </summary>
        /// <param name="fr">Список друзей.</param>
        public void SetFriends(List<UserData> fr)
        {
            friends = fr;
        }

        /// <summary>
        /// Получить друзей.
        /// </summary>
        /// <returns>Список друзей.</returns>
        public List<UserData> GetFriends()
        {
            return friends;
        }

        /// <summary>
        /// Проверяет, является ли данный игрок другом.
        /// </summary>
        /// <returns>True, если является другом.</returns>
        /// <param name="id">Иденификатор игрока</param>
        public bool IsFriend(long id)
        {
            if (friends != null)
            {
                foreach (UserData f in friends)
                {
                    if (f.GetId() == id)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Установить иденификаторы случайных игроков.
        /// </summary>
        /// <param name="ids">Список иденификаторов случайных игроков.</param>
        public void SetRandomUsersIds(List<long> ids)
        {
            this.randomUsersIds = ids;
        }

        /// <summary>
        /// Получить иденификаторы случайных игроков.
        /// </summary>
        /// <returns>Список иденификаторов случайных игроков</returns>
        public List<long> GetRandomUsersIds()
        {
            return randomUsersIds;
        }

        /// <summary>
        /// Установить список случайных игроков.
        /// </summary>
        /// <param name="randUsers">Rand users.</param>
        public void SetRandomUsers(List<UserData> randUsers)
        {
            this.randomUsers = randUsers;
        }

        /// <summary>
        /// Получить список случайных игроков.
        /// </summary>
        /// <returns>Список случайных игроков</returns>
        public List<UserData> GetRandomUsers()
        {
            if (randomUsers == null)
            {
                randomUsers = new List<UserData>();
                return randomUsers;
            }

            List<UserData> rs = new List<UserData>();
            foreach (UserData u in randomUsers)
            {
                if (!IsFriend(u.GetId()))
                {
                    rs.Add(u);
                }
            }

            randomUsers = rs;
            return randomUsers;
        }

        /// <summary>
        /// Получить время, через которое нужно получить данные о следующих незнакомцах.
        /// </summary>
        /// <returns>Врмя в секундах.</returns>
        public int GetRandomTimer()
        {
            return randomTimer;
        }

        /// <summary>
        /// Установить время, через которое нужно получить данные о следующих незнакомцах.
        /// </summary>
        /// <param name="tm">время в секундах.</param>
        public void SetRandomTimer(int tm)
        {
            randomTimer = tm;
        }

        /// <summary>
        /// Проверяет, есть ли сохраненные иденификаторы незнакомцев.
        /// </summary>
        /// <returns>True, если есть.</returns>
        public bool HasSavedRandomUsers()
        {
            if (randomUsersIds != null && randomUsersIds.Count != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Проверяет, существует ли данный незнакомец.
        /// </summary>
        /// <returns>True, если существует.</returns>
        /// <param name="randomUserId">Иденификатор незнакомца.</param>
        public bool ContainsRandomUser(long randomUserId)
        {
            foreach (UserData ru in randomUsers)
            {
                if (ru.GetId() == randomUserId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Получить данные незнакомца.
        /// </summary>
        /// <returns>Данные незнакомца</returns>
        /// <param name="randomUserId">Иденификатор незнакомца.</param>
        public UserData GetRandomUser(long randomUserId)
        {
            foreach (UserData ru in randomUsers)
            {
                if (ru.GetId() == randomUserId)
                {
                    return ru;
                }
            }

            return null;
        }

        /// <summary>
        /// Добавить друга, если данный незнакомец существует.
        /// </summary>
        /// <param name="randomUserId">Иденификатор незнакомца.</param>
        public void AddFriendFromRandomUser(long randomUserId)
        {
            if (ContainsRandomUser(randomUserId))
            {
                if (!IsFriend(randomUserId))
                {
                    List<UserData> removed = new List<UserData>();
                    foreach (UserData u in randomUsers)
                    {
                        if (u.GetId() == randomUserId)
                        {
                            removed.Add(u);
                        }
                    }

                    foreach (UserData u in removed)
                    {
                        randomUsers.Remove(u);
                        randomUsersIds.Remove(u.GetId());
                    }

                    foreach (UserData u in removed)
                    {
                        friends.Add(u);
                    }
                }
            }
        }

        /// <summary>
        /// Получить данные друга.
        /// </summary>
        /// <returns>Данные друга</returns>
        /// <param name="id">Иденификатор друга.</param>
        public UserData GetFriend(long id)
        {
            foreach (UserData f in friends)
            {
                if (f.GetId() == id)
                {
                    return f;
                }
            }

            UserData user = Game.StorageManager.GetUserManager().GetUser(id);
            if (user != null)
            {
                return user;
            }

            return null;
        }

        /// <summary>
        /// Добавить друга.
        /// </summary>
        /// <param name="data">Данные друга.</param>
        public void AddFriend(UserData data)
        {
            if (!ContainsFriend(data.GetId()))
            {
                friends.Add(data);
            }
        }

        /// <summary>
        /// Проверяет, существует ли данный друг.
        /// </summary>
        /// <returns>True, если существует.</returns>
        /// <param name="id">Иденификатор незнакомца.</param>
        public bool ContainsFriend(long id)
        {
            foreach (UserData f in friends)
            {
                if (f.GetId() == id)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Удалить друга.
        /// </summary>
        /// <param name="second">Иденификатор друга.</param>
        public void DeleteFriend(long second)
        {
            List<UserData> removed = new List<UserData>();
            for (int i = 0; i < friends.Count; i++)
            {
                if (friends[i].GetId() == second)
                    removed.Add(friends[i]);
            }
            for (int i = 0; i < removed.Count; i++)
            {
                friends.Remove(removed[i]);
            }
        }
    }
}
