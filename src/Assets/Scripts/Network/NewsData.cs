using System;

namespace Veltafen.Network
{
    /// <summary>
    /// Данные о новости игры.
    /// </summary>
    public class NewsData
    {
        private string title;
        private string content;
        private DateTime date;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="t">Заголовок новости.</param>
        /// <param name="c">Содержание новости.</param>
        /// <param name="dt">Дата.</param>
        public NewsData(string t, string c, DateTime dt)
        {
            title = t;
            content = c;
            date = dt;
        }

        /// <summary>
        /// Получть заголовок новости.
        /// </summary>
        /// <returns>Заголовок новости.</returns>
        public String GetTitle()
        {
            return title;
        }

        /// <summary>
        /// Получить содержание новости.
        /// </summary>
        /// <returns>Содержание новости.</returns>
        public String GetContent()
        {
            return content;
        }

        /// <summary>
        /// Получить дату.
        /// </summary>
        /// <returns>Дата.</returns>
        public DateTime GetDate()
        {
            return date;
        }
    }
}
