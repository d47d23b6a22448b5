/*
 * Keeps the promo banner list parsed from the XML stored under Utils.promoXmlKey, a texture cache
 * in memory, and a rotating cursor over the banners whose IntervalN is nonzero. Settings must be
 * assigned a PromoData before Init, because Init reads SaveLocalPromoInMemory. Create supplies the
 * statistic sink that the click callbacks report to. After Init, StepShow gives the interval of
 * the current interstitial banner, and NextBanner returns its index and advances the cursor with
 * wraparound. Textures come from memoryStorage when present, otherwise from SaveManager's cache.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MIVIZA.Common;

namespace MIVIZA.Promo
{
    public class PromoStorage : AbstractStorage
    {
        /// <summary>
        /// Holds the same PromoItem instances as BannerList, filtered to nonzero IntervalN;
        /// StepShow and NextBanner index into this list, not BannerList.
        /// </summary>
        private List<PromoItem> InterstutialBannerList;
        /// <summary>
        /// Filled by addListTexturesInMemory under each bare BannerID; getTexture looks keys up as
        /// id plus mode.
        /// </summary>
        private Dictionary<string, Texture2D> memoryStorage;
        private string mainXml;
        private PromoData settings;
        /// <summary>
        /// Index into InterstutialBannerList; reset to 0 whenever the list has shrunk to or below
        /// it.
        /// </summary>
        private int currentInterstutialID;

        public PromoStorage()
        {
        }

        public PromoData PromoSettings
        {
            get { return settings; }
        }

        public override ModuleSettings Settings
        {
            get { return settings; }
            // The as cast stores null for any value that is not a PromoData.
            set { settings = value as PromoData; }
        }


        public override void Create(StatisticSystem statistic)
        {
            this.statistic = statistic;
        }

        public override void Init()
        {
            memoryStorage = new Dictionary<string, Texture2D>();

            mainXml = SaveManager.getKey(Utils.promoXmlKey);
            BannerList = Utils.parsePromoXml(mainXml);

            InterstutialBannerList = new List<PromoItem>();

            // Items with IntervalN 0 stay only in BannerList; for example intervals 3, 0, 5 give
            // an interstitial list of two items.
            foreach (PromoItem banner in BannerList)
            {
                if (banner.IntervalN != 0)
                {
                    InterstutialBannerList.Add(banner);
                }
            }

            if (settings.SaveLocalPromoInMemory)
            {
                // Preloads a cached texture for every banner, keyed by its BannerID alone.
                addListTexturesInMemory(string.Empty);
            }

            currentInterstutialID = 0;
        }

        public int StepShow
        {
            get
            {
                // -1 means no banner has a nonzero interval.
                if (InterstutialBannerList.Count == 0) return -1;

                if (InterstutialBannerList.Count <= currentInterstutialID)
                {
                    currentInterstutialID = 0;
                }
                // Reads without advancing; only NextBanner moves the cursor.
                return InterstutialBannerList[currentInterstutialID].IntervalN;
            }
        }

        public int NextBanner
        {
            get
            {
                if (InterstutialBannerList.Count == 0) return -1;

                if (InterstutialBannerList.Count <= currentInterstutialID)
                {
                    currentInterstutialID = 0;
                }
                int id = currentInterstutialID;
                // With three items and the cursor at 2, this returns 2 and wraps the cursor to 0.
                currentInterstutialID = (id + 1) % InterstutialBannerList.Count;
                return id;
            }
        }

        public void DestroyBanner(string bannerID)
        {
            // Returning right after Remove stops the foreach from continuing over the changed
            // list; only the first match is removed, and InterstutialBannerList is left unchanged.
            foreach (PromoItem banner in BannerList)
            {
                if (banner.BannerID == bannerID)
                {
                    BannerList.Remove(banner);
                    deleteTextureInMemory(bannerID);
                    return;
                }
            }
        }

        public Texture2D getTexture(string id, string mode)
        {
            // Memory is checked first, then the save cache, both under the same concatenated key.
            string idPlusMode = id + mode;
            if (memoryStorage.ContainsKey(idPlusMode))
            {
                return memoryStorage[idPlusMode];
            }
            return SaveManager.loadTextureFromCache(idPlusMode);
        }

        public int CountBanners
        {
            get
            {
                if (BannerList == null) return 0;
                return BannerList.Count;
            }
        }

        public List<PromoItem> BannerList { get; private set; }

        /// <summary>
        /// An index outside 0..CountBanners-1 makes the List indexer throw.
        /// </summary>
        public PromoItem getBanner(int index)
        {
            if (BannerList == null)
            {
                return null;
            }
            return BannerList[index];
        }

        /// <summary>
        /// Linear search returning the first banner with this id, or null when none matches.
        /// </summary>
        public PromoItem getBanner(string id)
        {
            if (BannerList == null)
            {
                return null;
            }

            foreach (PromoItem banner in BannerList)
            {
                if (banner.BannerID == id)
                    return banner;
            }
            return null;
        }

        /// <summary>
        /// An id not in BannerList gives a null banner, so banner.URL throws before any statistic
        /// is sent.
        /// </summary>
        public void ClickCallback(string bannerID)
        {
            PromoItem banner = getBanner(bannerID);
            Utils.openStore(settings.Platform, banner.URL);
            statistic.sendStatistic(new PromoStatisticData
            {
                TypeStatistic = STAT_TYPE.CLICK_PROMO,
                BannerID = bannerID
            });
        }

        public void destroyClickCallback(string bannerID)
        {
            PromoItem banner = getBanner(bannerID);
            Utils.openStore(settings.Platform, banner.URL);
            statistic.sendStatistic(new PromoStatisticData
            {
                TypeStatistic = STAT_TYPE.CLICK_PROMO,
                BannerID = bannerID
            });
            // Removing from both lists also drops the banner from the interstitial rotation; its
            // texture stays in memoryStorage.
            BannerList.Remove(banner);
            InterstutialBannerList.Remove(banner);
        }

        private void deleteTextureInMemory(string id)
        {
            if (memoryStorage.ContainsKey(id))
            {
                memoryStorage.Remove(id);
            }
        }

        private void addListTexturesInMemory(string mode)
        {
            foreach (PromoItem banner in BannerList)
            {
                string addedID = banner.BannerID;
                // Dictionary.Add throws if two banners share a BannerID.
                memoryStorage.Add(addedID, SaveManager.loadTextureFromCache(addedID));
            }
        }
    }
}
