/*
 * Reads the list asset into DataMG records, one per child of the root element, and appends them to
 * Data. Each call appends again, so calling it twice duplicates the entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

// the games of the "more games" list, from Data/more_games
public class ReadMGData_Test {

    public List<DataMG> Data = new List<DataMG>();


    public void ReadMGFromXML()
    {
        TextAsset asset = Resources.Load("Data/more_games", typeof(TextAsset)) as TextAsset;
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(asset.text);

        foreach (XmlNode childnode in xmlDoc.DocumentElement.ChildNodes)
        {
            Data.Add(ReadNode(childnode));
        }
    }


    public DataMG ReadNode(XmlNode node)
    {
        // Each node needs title, descriptionText and icon attributes. A missing attribute is null
        // in Attributes, and reading its Value then throws.
        string Title = node.Attributes["title"].Value;
        string Text = node.Attributes["descriptionText"].Value;
        string Icon = node.Attributes["icon"].Value;

        return new DataMG(Title, Text, Icon);
    }

}

/// <summary>
/// A plain holder of one game's title, description and icon name, fixed at construction.
/// </summary>
public class DataMG
{

    private string Title;
    private string Text;
    private string Icon;


    public DataMG(string Title, string Text, string Icon)
    {
        this.Title = Title;
        this.Text = Text;
        this.Icon = Icon;
    }

    public string GetTitle() { return Title; }
    public string GetText() { return Text; }
    public string GetIcon() { return Icon; }
}
