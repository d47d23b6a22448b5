/*
 * Abstract base for a single promo banner. It holds the image name, URL, ID, priority, three
 * interval values and a description, and exposes them through read-only properties. Only
 * subclasses can set these fields.
 */
using UnityEngine;

namespace MIVIZA.Promo
{
    public abstract class PromoItem
    {
        protected string nameImage;
        protected string bannerURL;
        protected string bannerID;
        protected int priority;
        protected int intervalN;
        protected int intervalM;
        protected int intervalZ;
        protected string description;

        /// <summary>
        /// The textures have no public accessor here and are reachable only from subclasses.
        /// </summary>
        protected BannerTextures listTex;

        public string NameImage { get { return nameImage; } }
        public string URL { get { return bannerURL; } }
        public string BannerID { get { return bannerID; } }
        public int Priority { get { return priority; } }
        public string Description { get { return description; } }
        public int IntervalN { get { return intervalN; } }
        public int IntervalM { get { return intervalM; } }
        public int IntervalZ { get { return intervalZ; } }
    }
}
