namespace Veltafen.Network
{
    /// <summary>
    /// Сообщение.
    /// </summary>
    public class Message : IMessage
    {
        private long msgId;
        private string msgText;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="id">Иденификатор сообщения.</param>
        /// <param name="text">Текст сообщения.</param>
        public Message(long id, string text)
        {
            this.msgId = id;
            this.msgText = text;
        }

        /// <summary>
        /// Получить иденификатор сообщения.
        /// </summary>
        /// <returns>Иденификатор сообщения.</returns>
        public long GetId()
        {
            return msgId;
        }

        /// <summary>
        /// Получить текст сообщения.
        /// </summary>
        /// <returns>Текст сообщения.</returns>
        public string GetText()
        {
            return msgText;
        }
    }
}
