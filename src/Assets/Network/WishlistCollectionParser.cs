/*
 * Parses an XML reply into a wall id and a wishlist string. It scans the top-level nodes for data,
 * then that node's children for the first wall element, and reads its wall_id and wishlist
 * attributes. It returns null when no such element exists.
 */
using System.Xml;
using Veltafen.DataResources;
namespace Veltafen.Network
{
    public class XmlWishlistReader : ITextParser<XmlWishlistReader.Result>
    {
        public class Result
        {
            public long UserId { get; set; }
            public string WishlistStr { get; set; }
        }

        public Result Parse(string text)
        {
            XmlDocument doc = new XmlDocument();
            // With XmlResolver set to null, LoadXml does not fetch external resources such as
            // DTDs.
            doc.XmlResolver = null;
            doc.LoadXml(text);

            foreach (XmlNode dataNode in doc.ChildNodes)
            {
                if (dataNode.Name == "data")
                {
                    foreach (XmlNode childNode in dataNode.ChildNodes)
                    {
                        if (childNode.Name == "wall")
                        {
                            return new Result() { UserId = long.Parse(childNode.Attributes["wall_id"].Value), WishlistStr = childNode.Attributes["wishlist"].Value};
                        }
                    }
                }
            }

            return null;
        }
    }
}
