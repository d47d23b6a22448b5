/*
 * Polls a gift endpoint in a coroutine. Every 20 seconds, once the player is initialized, it posts
 * the player's id as a form field. On success it parses the XML reply into ServerGiftData items
 * and hands them to a second coroutine. The parser reads gift elements under a top-level
 * server_gifts element, taking id, type, count and message through attribute helper extensions.
 * The manager is a singleton component, and ServerGiftData is a plain holder for the four parsed
 * values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Veltafen.Data;
using UnityEngine;
using Veltafen.DataResources;
namespace Veltafen
{
    public class ServerGiftManager : Singleton<ServerGiftManager>
    {
        private static bool created = false;

        // Use this for initialization
        void Start()
        {
        }

        IEnumerator CorGetServerGifts()
        {
            Debug.Log("NETWORK MANAGER : CorGetServerGits");
            while (true)
            {
                // The wait comes first, so the first request goes out 20 seconds after the
                // coroutine starts. The loop ends only when the coroutine is stopped or its object
                // is destroyed.
                yield return new WaitForSeconds(20f);
                // When the player is not yet initialized, this pass is skipped and the next check
                // happens after another 20 seconds.
                if (Game.StorageManager.PlayerInitialized())
                {
                    WWWForm form = new WWWForm();
                    long playerId = Game.StorageManager.GetUserManager().GetPlayerId();
                    form.AddField("id", (int) playerId);
                    Debug.Log("try get gifts for player: " + playerId);
                    WWW www = new WWW("http://gifts.example/game/server_gift.php", form);
                    // Yielding the WWW object suspends the coroutine until the request finishes; a
                    // non-null error leads to the log branch and nothing is parsed.
                    yield return www;
                    if (www.error == null)
                    {
                        StartCoroutine(CorShowGifts(GetGiftsFromXml(www.text)));
                    }
                    else
                    {
                        Debug.Log("server request gift error");
                    }
                }
            }
        }

        IEnumerator CorShowGifts(List<ServerGiftData> gifts)
        {
            foreach (ServerGiftData g in gifts)
            {
            }

            yield break;
        }

        List<ServerGiftData> GetGiftsFromXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps LoadXml from resolving external resources.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            List<ServerGiftData> gifts = new List<ServerGiftData>();
            foreach (XmlNode node in doc.ChildNodes)
            {
                if (node.Name == "server_gifts")
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.Name == "gift")
                        {
                            string id = child.GetStringAttribute("gift_id");
                            string type = child.GetStringAttribute("gift_type");
                            int count = child.GetIntAttribute("count");
                            string message = child.GetStringAttribute("gift_message");
                            gifts.Add(new ServerGiftData {GiftId = id, GiftType = type, GiftCount = count, GiftMessage = message});
                        }
                    }
                }
            }

            return gifts;
        }
    }

    public class ServerGiftData
    {
        public string GiftId { get; set; }

        public string GiftType { get; set; }

        public int GiftCount { get; set; }

        public string GiftMessage { get; set; }
    }
}
