using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.Network
{
    /// <summary>
    /// Менеджер данных новостей,
    /// </summary>
    public class NewsManager
    {
        private bool received;
        private List<NewsData> newsList = new List<NewsData>();

        /// <summary>
        /// Конструктор.
        /// </summary>
        public NewsManager()
        {
        }

        /// <summary>
        /// Установить данные новостей.
        /// </summary>
        /// <param name="news">список данных новостей.</param>
        public void SetNews(List<NewsData> news)
        {
            newsList = news;
            received = true;
        }

        /// <summary>
        /// Получить списко данных новостей.
        /// </summary>
        /// <returns>Список данных новостей.</returns>
        public List<NewsData> GetNews()
        {
            return newsList;
        }

        /// <summary>
        /// Проверяет, нужен ли запрос данных новостей с сервера.
        /// </summary>
        /// <returns>True, если запрос данных новостей с сервера не нужен.</returns>
        public bool NewsReceived()
        {
            return received;
        }
    }
}
