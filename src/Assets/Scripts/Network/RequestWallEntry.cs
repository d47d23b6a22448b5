using System;

namespace Veltafen.Network
{
    /// <summary>
    /// Ссылка на запроса на получение подоранного предмета.
    /// </summary>
    public class RequestWallEntry : IWallEntry
    {
        private long entryId;
        private long wallId;
        private long senderId;
        private RequestItem item;
        private IMessage message;
        private DateTime date;
        private int status;
        private string senderName;
        private int senderLevel;
        private int senderAvatar;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="eId">Иденификатор ссылки.</param>
        /// <param name="wallId">Иденификатор стены.</param>
        /// <param name="senderId">Иденификатор отправителя.</param>
        /// <param name="item">Предмет.</param>
        /// <param name="message">Сообщение.</param>
        /// <param name="date">Дата.</param>
        /// <param name="stat">Статус запроса.</param>
        /// <param name="sender_name">Имя отправителя.</param>
        /// <param name="sender_level">Уровень отправителя.</param>
        /// <param name="sender_avatar">Аватар отправителя.</param>
        public RequestWallEntry(long eId, long wallId, long senderId,
                                RequestItem item, IMessage message,
                                DateTime date, int stat,
                                string sender_name, int sender_level, int sender_avatar)
        {
            this.entryId = eId;
            this.wallId = wallId;
            this.senderId = senderId;
            this.item = item;
            this.message = message;
            this.date = date;
            this.status = stat;
            this.senderName = sender_name;
            this.senderLevel = sender_level;
            this.senderAvatar = sender_avatar;
        }

        public string GetSenderName()
        {
            return senderName;
        }

        public int GetSenderLevel()
        {
            return senderLevel;
        }

        public int GetSenderAvatar()
        {
            return senderAvatar;
        }

        /// <summary>
        /// Получить иденификатор ссылки.
        /// </summary>
        /// <returns>Иденификатор ссылки.</returns>
        public long GetEntryId()
        {
            return entryId;
        }

        /// <summary>
        /// Получить иденификатор стены.
        /// </summary>
        /// <returns>Иденификатор стены.</returns>
        public long GetWallId()
        {
            return wallId;                
        }

        /// <summary>
        /// Получить иденификатор отправителя.
        /// </summary>
        /// <returns>Иденификатор отправителя.</returns>
        public long GetSenderId()
        {
            return senderId;
        }

        /// <summary>
        /// Получить данные отправителя.
        /// </summary>
        /// <returns>данные отправителя.</returns>
        public Veltafen.Data.UserData GetSender()
        {
            return Game.StorageManager.GetUserManager().GetUser(senderId);
        }

        /// <summary>
        /// Получить сообщение.
        /// </summary>
        /// <returns>Сообщение.</returns>
        public IMessage GetMessage()
        {
            return message;
        }

        /// <summary>
        /// Получить тип.
        /// </summary>
        /// <returns>Тип.</returns>
        public EntryType GetEntryType()
        {
            return EntryType.Request;
        }

        /// <summary>
        /// Получить предмет.
        /// </summary>
        /// <returns>Предмет.</returns>
        public RequestItem GetRequestItem()
        {
            return item;
        }

        /// <summary>
        /// Получить дату.
        /// </summary>
        /// <returns>Дата.</returns>
        public DateTime GetDate()
        {
            return date;
        }

        /// <summary>
        /// Получить статус.
        /// </summary>
        /// <returns>Статус.</returns>
        public int GetStatus()
        {
            return status;
        }

        /// <summary>
        /// Установить статус "выполнено".
        /// </summary>
        public void SetCompletedStatus()
        {
            status = 0;
        }
    }
}
