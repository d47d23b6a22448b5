/*
 * Helpers for the promo module: parsing banner XML found under a "result" root, building texture
 * URLs for a resolution suffix, opening a banner's store page, and copying bundled promo XML and
 * textures into SaveManager's cache. The constants tie these together, because the same extension
 * and @1x/@2x suffixes build URLs, load resources and name cached textures, and promoXmlKey names
 * the cached XML.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;
using MIVIZA.Common;

namespace MIVIZA.Promo
{
    public class Utils
    {
        public const string promoXmlKey = "PROMO_MAIN";
        public const string IMG_EXT = ".png";
        public const string IMG_MODE_1x = "@1x";
        public const string IMG_MODE_2x = "@2x";

        public static string BannerPrefabPath { get { return "MIVIZA/Promotion/Prefabs/BannerUI"; } }

        public static List<PromoItem> parsePromoXml(string docXML)
        {
            XmlDocument XMLDoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            XMLDoc.XmlResolver = null;
            XMLDoc.LoadXml(docXML);

            List<PromoItem> result = new List<PromoItem>();
            // Enumerating the document visits only its top-level nodes, so only a root element
            // named result is read, and only its direct banner children.
            foreach (XmlNode node in XMLDoc)
            {
                if (node.Name == "result")
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.Name == "banner")
                        {
                            // Every listed attribute must exist, or indexing yields null and
                            // .Value throws; non-numeric values make int.Parse throw.
                            string image = child.Attributes["image"].Value;
                            string url = child.Attributes["url"].Value;
                            string id = child.Attributes["id"].Value;
                            int priority = int.Parse(child.Attributes["priority"].Value);

                            // params needs at least three comma-separated integers: "3,10,20"
                            // gives N 3, Z 10 and M 20, and fewer values throw
                            // IndexOutOfRangeException.
                            string[] str_interval = child.Attributes["params"].Value.Split(',');
                            int inter_N = int.Parse(str_interval[0]);
                            int inter_Z = int.Parse(str_interval[1]);
                            int inter_M = int.Parse(str_interval[2]);

                            string text = child.Attributes["text"].Value;
                            result.Add(new BannerInfoItem(image, url, id, text, priority, inter_N, inter_Z, inter_M));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Wraps text at spaces once the letters counted since the last break pass 15, with spaces
        /// not counted: "hello world agains" becomes "hello world \nagains", keeping the space
        /// before the break, while "hello world again" stays unchanged at exactly 15.
        /// </summary>
        private static string updateDescription(string text)
        {
            int MAX_ROW_SYMBOLS = 15;
            string result = string.Empty;
            string remainder = string.Empty;
            int index = 0;
            int symbols_count = 0;

            while (index != -1)
            {
                index = text.IndexOf(" ");

                if (index == -1)
                {
                    symbols_count += text.Length;
                }
                else
                {
                    symbols_count += index;
                }

                if (symbols_count > MAX_ROW_SYMBOLS)
                {
                    result += remainder + "\n";
                    remainder = string.Empty;
                    // The word that caused the break starts the new row's count.
                    symbols_count = index;
                }

                remainder += text.Substring(0, index + 1);
                text = text.Substring(index + 1);
            }
            result += remainder + text;
            return result;
        }

        public static Dictionary<string, string> simpleParseXmlPromo(string xml)
        {
            XmlDocument XMLDoc = new XmlDocument();
            XMLDoc.XmlResolver = null;
            XMLDoc.LoadXml(xml);

            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (XmlNode node in XMLDoc)
            {
                if (node.Name == "result")
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.Name == "banner")
                        {
                            string image = child.Attributes["image"].Value;
                            string id = child.Attributes["id"].Value;
                            // Dictionary.Add throws ArgumentException if two banners share an id.
                            result.Add(id, image);
                        }
                    }
                }
            }
            return result;
        }

        public static void openStore(PLATFORM platform, string url)
        {
            if (platform != PLATFORM.NOOK)
            {
                Application.OpenURL(url);
            }
            else
            {
                string ean = parseEAN(url);
                OpenNookStore(ean);
            }
        }

        /// <summary>
        /// Drops the first four characters of the URL; a URL shorter than four characters makes
        /// Substring throw.
        /// </summary>
        private static string parseEAN(string url)
        {
            return url.Substring(4);
        }

        private static void OpenNookStore(string ean)
        {
            // Only on Android is an intent built with the shop action, the EAN as
            // product_details_ean and FLAG_ACTIVITY_NEW_TASK, then started from Unity's current
            // activity; on other platforms the EAN is only logged.
            if (Application.platform == RuntimePlatform.Android)
            {
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
				AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
				intentObject.Call<AndroidJavaObject>("setAction", "com.bn.sdk.shop.details");
				intentObject.Call<AndroidJavaObject>("putExtra", "product_details_ean", ean);
				intentObject.Call<AndroidJavaObject>("setFlags", intentClass.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK"));
                AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jobject = jclass.GetStatic<AndroidJavaObject>("currentActivity"); 
                jobject.Call("startActivity", intentObject);
            }
            else
            {
                Debug.Log("Open Nook Store ean = " + ean);
            }
        }

        public static string getUrlTexture(string url, string mode)
        {
            url = url.Remove(url.Length - IMG_EXT.Length);
            url += mode + IMG_EXT;
            return url;
        }

        public static void addLocalPromoDataInMemory(string promoFilePath, string promoFolderPath)
        {
            TextAsset asset = (TextAsset)Resources.Load(promoFilePath, typeof(TextAsset));
            string promoXML = asset.text;
            // The XML is cached before parsing, so it is stored even if parsing the banners fails
            // afterwards.
            SaveManager.saveXmlInCache(promoXmlKey, promoXML);
            Dictionary<string, string> banners = Utils.simpleParseXmlPromo(promoXML);

            int countSymbolsExtension = IMG_EXT.Length;
            List<string> ids = new List<string>(banners.Keys);
            foreach (string id in ids)
            {
                //уменьшаем кол-во символов для разрешения файлов
                string url = banners[id].Remove(banners[id].Length - countSymbolsExtension);
                // Image "hero.png" with folder "Promo/" loads "Promo/hero", "Promo/hero@1x" and
                // "Promo/hero@2x", cached as id, id@1x and id@2x with the .png extension.
                string localPath = promoFolderPath + url;
                SaveManager.saveTextureInCache((Texture2D)Resources.Load(localPath, typeof(Texture2D)), id, IMG_EXT);
                SaveManager.saveTextureInCache((Texture2D)Resources.Load(localPath + IMG_MODE_1x, typeof(Texture2D)), id + IMG_MODE_1x, IMG_EXT);
                SaveManager.saveTextureInCache((Texture2D)Resources.Load(localPath + IMG_MODE_2x, typeof(Texture2D)), id + IMG_MODE_2x, IMG_EXT);
            }
        }
    }
}
