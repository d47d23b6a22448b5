namespace Veltafen.Network
{
    /// <summary>
    /// Запрос на получение подароного предмета.
    /// </summary>
    public class ItemRequest : IRequest
    {
        private RequestItem item;
        private int status;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="ri">Объект хранящий данные подарка.</param>
        /// <param name="stat">Статус запроса</param>
        public ItemRequest(RequestItem ri, int stat)
        {
            this.item = ri;
            this.status = stat;
        }

        /// <summary>
        /// Получить хранимый объект.
        /// </summary>
        /// <returns>Объект хранящий данные подарка.</returns>
        public RequestItem GetItem()
        {
            return item;
        }

        /// <summary>
        /// Получить статус запроса.
        /// </summary>
        /// <returns>Статус запроса.</returns>
        public int GetStatus()
        {
            return status;
        }
    }
}
