namespace Veltafen.Network
{
    /// <summary>
    /// Запрос на получение подаорного предмета.
    /// </summary>
    public class RequestItem
    {
        private int itemId;
        private string gameId;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="itemId">Иденификатор предмета.</param>
        /// <param name="gameId">Иденификатор игры.</param>
        public RequestItem(int itemId, string gameId)
        {
            this.itemId = itemId;
            this.gameId = gameId;
        }

        /// <summary>
        /// Получить иденификатор предмета.
        /// </summary>
        /// <returns>Иденификатор предмета.</returns>
        public int GetItemId()
        {
            return itemId;
        }

        /// <summary>
        /// Получить иденификатор игры.
        /// </summary>
        /// <returns>Иденификатор игры.</returns>
        public string GetGameId()
        {
            return gameId;
        }
    }
}
