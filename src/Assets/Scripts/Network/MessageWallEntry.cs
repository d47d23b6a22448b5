namespace Veltafen.Network
{
    /// <summary>
    /// Сссылка в стенах (сообщение)
    /// </summary>
    public class MessageWallEntry : IWallEntry
    {
        private long wallId;
        private long senderId;
        private IMessage message;
        private string senderName;
        private int senderLevel;
        private int senderAvatar;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="wId">Иденификатор запроса.</param>
        /// <param name="sId">Иденификатор отправителя.</param>
        /// <param name="msg">Сообщение.</param>
        /// <param name="sender_name">Имя отправителя.</param>
        /// <param name="sender_level">Уровень отправителя.</param>
        /// <param name="sender_avatar">Аватар отправителя.</param>
        public MessageWallEntry(long wId, long sId, IMessage msg, 
                                string sender_name, int sender_level, int sender_avatar)
        {
            this.wallId = wId;
            this.senderId = sId;
            this.message = msg;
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
        /// Получить сообщение.
        /// </summary>
        /// <returns>Сообщение.</returns>
        public IMessage GetMessage()
        {
            return message;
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
        /// Получить тип.
        /// </summary>
        /// <returns>Сообщение.</returns>
        public EntryType GetEntryType()
        {
            return EntryType.Message;
        }

        /// <summary>
        /// Получить иденификатор ссылки.
        /// </summary>
        /// <returns>Сообщение.</returns>
        public long GetEntryId()
        {
            return this.GetWallId();
        }

        /// <summary>
        /// Установить статус выполнен.
        /// </summary>
        public void SetCompletedStatus()
        {
            //not in message
        }

        /// <summary>
        /// Получить статусл
        /// </summary>
        /// <returns>Статус.</returns>
        public int GetStatus()
        {
            return 0;
        }
    }
}
