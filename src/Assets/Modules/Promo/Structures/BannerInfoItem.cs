/*
 * Builds a promo banner entry from the given values, stores them in fields inherited from
 * PromoItem, and starts with an empty BannerTextures set.
 */
using System;
using UnityEngine;

namespace MIVIZA.Promo
{
    public class BannerInfoItem : PromoItem
    {
        public BannerInfoItem(string nameImage, string bannerURL, string bannerId, string description, int priority, int intervalN, int intervalM, int intervalZ)
        {
            this.nameImage = correctNameImage(nameImage);
            this.bannerURL = bannerURL;
            this.bannerID = bannerId;
            this.description = description;
            this.priority = priority;
            this.intervalN = intervalN;
            this.intervalM = intervalM;
            this.intervalZ = intervalZ;
            listTex = new BannerTextures();
        }

        /// <summary>
        /// Turns backslashes into forward slashes, so promo\top.png becomes promo/top.png; a null
        /// name throws NullReferenceException.
        /// </summary>
        private string correctNameImage(string name)
        {
            return name.Replace('\\', '/');
        }
    }
}
