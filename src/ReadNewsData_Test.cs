/*
 * Loads news entries from the Resources text asset Data/news_test into newsData. Each child of the
 * XML's top-level news element becomes a DataN holding its title and text attributes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ReadNewsData_Test {

    public List<DataN> newsData = new List<DataN>();


    public ReadNewsData_Test()
    {

    }

    public void ReadNFromXML()
    {
        Debug.Log("ReadFromXML NEWS CALLED  " );
        // The as cast yields null if the asset is missing or not a TextAsset, and asset.text then
        // throws.
        TextAsset asset = Resources.Load("Data/news_test", typeof(TextAsset)) as TextAsset;
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(asset.text);


        // Only document-level nodes named news are read. Entries are appended, so a second call
        // adds them again.
        foreach (XmlNode childNode in xmlDoc.ChildNodes)
        {
            if (childNode.Name == "news")
            {
                foreach (XmlNode childnode in childNode.ChildNodes)
                {
                    newsData.Add(ReadNode(childnode));
                }
            }
        }
    }


    /// <summary>
    /// A node without newsTitle or descriptionText makes the attribute lookup return null, and
    /// .Value then throws.
    /// </summary>
    public DataN ReadNode(XmlNode node)
    {
        string Title = node.Attributes["newsTitle"].Value;
        string Text = node.Attributes["descriptionText"].Value;

        return new DataN(Title, Text);
    }

}

public class DataN
{

    private string Title;
    private string Text;


    public DataN(string Title, string Text)
    {
        this.Title = Title;
        this.Text = Text;
    }

    public string GetDTitle() { return Title; }
    public string GetDText() { return Text; }
}
