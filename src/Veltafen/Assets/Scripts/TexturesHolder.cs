/*
 * Hands out UI textures from Resources and keeps them in static fields shared by the whole game.
 * Each named getter passes its own field by reference to Utils.LoadTexture with a fixed path, then
 * returns whatever the field holds. The medal getters and GetTexture instead cache by path in one
 * dictionary. Nothing here clears the fields or the dictionary, so loaded textures stay referenced
 * for the whole run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen
{
    public static class TexturesHolder
    {
        /// <summary>
        /// Each field starts null and belongs to exactly one named getter; no other member reads or
        /// writes it.
        /// </summary>
        private static Texture2D transparentTexture;
        private static Texture2D silverTexture;
        private static Texture2D goldTexture;
        private static Texture2D gold2Texture;
        private static Texture2D exp2Texture;
        private static Texture2D lockTexture;
        private static Texture2D crossTexture;
        private static Texture2D checkTexture;
        private static Texture2D healthTexture;
        private static Texture2D m1Texture;
        private static Texture2D m2Texture;
        private static Texture2D recordPanTexture;
        private static Texture2D ceRedTexture;
        private static Texture2D ceGreenTexture;

        //bank slot
        private static Texture2D bankSlotBestChoiceTexture;
        private static Texture2D bankSlotMostPopularTexture;
        private static Texture2D bankSlotStockRedSignTexture;
        private static Texture2D bankSlotStockPhioletSignTexture;
        private static Texture2D bankSlotStockPriceBackgroundTexture;

        /// <summary>
        /// Cache used by GetTexture and the two medal getters, keyed by the full Resources path.
        /// </summary>
        private static Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

        public static Texture2D GetTransparentTexture()
        {
            // The field is passed by ref, so whatever Utils.LoadTexture stores in it is what this
            // getter returns, and it is what later calls pass back in.
            Utils.LoadTexture(ref transparentTexture, "Textures/transparent");
            return transparentTexture;
        }

        public static Texture2D GetSilverTexture()
        {
            Utils.LoadTexture(ref silverTexture, "Textures/silver");
            return silverTexture;
        }

        public static Texture2D GetGoldTexture()
        {
            Utils.LoadTexture(ref goldTexture, "Textures/gold");
            return goldTexture;
        }

        public static Texture2D GetGold2Texture()
        {
            Utils.LoadTexture(ref gold2Texture, "Textures/gold2");
            return gold2Texture;
        }

        public static Texture2D GetExp2Texture()
        {
            Utils.LoadTexture(ref exp2Texture, "Textures/exp2");
            return exp2Texture;
        }

        public static Texture2D GetLockTexture()
        {
            Utils.LoadTexture(ref lockTexture, "Textures/lock");
            return lockTexture;
        }

        public static Texture2D GetCrossTexture()
        {
            Utils.LoadTexture(ref crossTexture, "Textures/cross");
            return crossTexture;
        }

        public static Texture2D GetCheckTexture()
        {
            Utils.LoadTexture(ref checkTexture, "Textures/check");
            return checkTexture;
        }

        public static Texture2D GetHealthTexture()
        {
            Utils.LoadTexture(ref healthTexture, "Textures/health");
            return healthTexture;
        }

        public static Texture2D GetM1Texture()
        {
            Utils.LoadTexture(ref m1Texture, "Textures/M1");
            return m1Texture;
        }

        public static Texture2D GetM2Texture()
        {
            Utils.LoadTexture(ref m2Texture, "Textures/M2");
            return m2Texture;
        }

        public static Texture2D GetRecordPanTexture()
        {
            Utils.LoadTexture(ref recordPanTexture, "Textures/record_pan");
            return recordPanTexture;
        }

        public static Texture2D GetCeRedTexture()
        {
            Utils.LoadTexture(ref ceRedTexture, "Textures/ce_red");
            return ceRedTexture;
        }

        public static Texture2D GetCeGreenTexture()
        {
            Utils.LoadTexture(ref ceGreenTexture, "Textures/ce_green");
            return ceGreenTexture;
        }

        public static Texture2D GetBankSlotBestChoiceTexture()
        {
            Utils.LoadTexture(ref bankSlotBestChoiceTexture, "Textures/Bank/best_choice");
            return bankSlotBestChoiceTexture;
        }

        public static Texture2D GetBankSlotMostPopularTexture()
        {
            Utils.LoadTexture(ref bankSlotMostPopularTexture, "Textures/Bank/most_popular");
            return bankSlotMostPopularTexture;
        }

        public static Texture2D GetBankSlotStockRedSignTexture()
        {
            Utils.LoadTexture(ref bankSlotStockRedSignTexture, "Textures/Bank/stock_red_sign");
            return bankSlotStockRedSignTexture;
        }

        public static Texture2D GetBankSlotStockPhioletSignTexture()
        {
            Utils.LoadTexture(ref bankSlotStockPhioletSignTexture, "Textures/Bank/stock_phiolet_sign");
            return bankSlotStockPhioletSignTexture;
        }

        public static Texture2D GetBankSlotStockPriceBackgroundTexture()
        {
            Utils.LoadTexture(ref bankSlotStockPriceBackgroundTexture, "Textures/Bank/stock_price_background");
            return bankSlotStockPriceBackgroundTexture;
        }

        public static Texture2D GetAchievmentMedalTexture(int rank)
        {
            // The rank is appended as text: rank 3 gives "Textures/Achievments/medal_3", so the
            // same rank always hits the same cache entry.
            return GetTexture("Textures/Achievments/medal_" + rank);
        }

        public static Texture2D GetAchievmentRewardMedalTexture(int rank)
        {
            // Works like the medal getter with the reward_medal_ prefix: rank 2 gives
            // "Textures/Achievments/reward_medal_2".
            return GetTexture("Textures/Achievments/reward_medal_" + rank);
        }

        public static Texture2D GetTexture(string path)
        {
            // This checks ContainsKey rather than testing for null. A path whose load returned
            // null is stored as null and returned again without another Resources.Load.
            if (!textures.ContainsKey(path))
            {
                // The as cast gives null when the resource is missing or is not a Texture2D, and
                // that null is cached as well.
                textures[path] = Resources.Load(path, typeof(Texture2D)) as Texture2D;
            }
            return textures[path];
        }
    }
}
