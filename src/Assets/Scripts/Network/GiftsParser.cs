/*
 * Parses an XML string into GiftData objects by finding a top-level gifts element and reading each
 * gift child's id, sender, receiver, count, date and item attributes. The date and item id are
 * kept as raw strings. Any other element is ignored, so a document without a gifts root yields an
 * empty list.
 */
using System.Xml;
using System.Collections.Generic;
namespace Veltafen.Network
{
    public class GiftsParser
    {
        public List<GiftData> GetData(string xml)
        {
            List<GiftData> gifts = new List<GiftData>();
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the document from fetching external DTDs or entities while
            // loading.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            foreach (XmlNode node in doc.ChildNodes)
            {
                if (node.Name == "gifts")
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.Name == "gift")
                        {
                            // A missing attribute or a non-numeric value throws here, and the
                            // partly filled list is discarded.
                            long id = long.Parse(child.Attributes["id"].Value);
                            long sender = long.Parse(child.Attributes["sender"].Value);
                            long receiver = long.Parse(child.Attributes["receiver"].Value);
                            int count = int.Parse(child.Attributes["count"].Value);
                            string date = child.Attributes["date"].Value;

                            string itemID = child.Attributes["item"].Value;

                            gifts.Add(new GiftData(id, sender, receiver, count, date, itemID));
                        }
                    }
                }

            }
            return gifts;
        }
    }
}
