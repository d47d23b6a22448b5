using System;
using System.Globalization;
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.Network
{
    /// <summary>
    /// Парсер ответа игры на запрос данных новостей.
    /// </summary>
    public class NewsParser
    {
        /// <summary>
        /// Список всех новостей.
        /// </summary>
        /// <param name="xml">Xml полученный с сервера.</param>
        /// <returns>Список всех новостей игры.</returns>
        public List<NewsData> Read(string xml)
        {
            List<NewsData> news = new List<NewsData>();
            XmlDocument doc = new XmlDocument();
            // No resolver, so external DTDs and entities are not fetched while loading.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            // Only news elements directly under a top-level game_news element are read; anything
            // else is skipped.
            foreach (XmlNode node in doc.ChildNodes)
            {
                if (node.Name == "game_news")
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.Name == "news")
                        {
                            // A missing attribute throws instead of skipping that entry.
                            string title = child.Attributes["title"].Value;
                            string content = child.Attributes["content"].Value;
                            DateTime date = DateTime.Parse(child.Attributes["date"].Value, CultureInfo.InvariantCulture);
                            news.Add(new NewsData(title, content, date));
                        }
                    }
                }
            }
            // The result is in reverse document order: entries A, B, C come back as C, B, A.
            news.Reverse();
            return news;
        }

        /// <summary>
        /// Разбор Xml.
        /// </summary>
        /// <param name="xml">Xml данные о новостях.</param>
        /// <returns>Список данных новостей игры.</returns>
        public static List<NewsData> Parse(string xml)
        {
            return new NewsParser().Read(xml);
        }
    }
}
