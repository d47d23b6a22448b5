/*
 * LoadResources fills a static table from the strings file for the language set in Settings,
 * falling back to English when that resource is absent. GetText serves lookups from the table as a
 * string extension, so before any load every id comes back unchanged.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Veltafen.DataResources
{
	// Texts of the player's language: Resources/Data/Strings_<language>.xml, <string id="key">text</string>.
	public static class Localization
	{
		private const string STRINGS_PATH = "Data/Strings_";

		private static Dictionary<string, string> texts = new Dictionary<string, string>();

		public static void LoadResources()
		{
			TextAsset asset = Resources.Load(STRINGS_PATH + Settings.GetLanguage(), typeof(TextAsset)) as TextAsset;
			if (asset == null)
			{
				asset = Resources.Load(STRINGS_PATH + SystemLanguage.English, typeof(TextAsset)) as TextAsset;
			}

			// A fresh dictionary, so keys from a previously loaded language don't linger.
			texts = new Dictionary<string, string>();
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(asset.text);
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
			{
				if (node.Name == "string")
				{
					// A repeated id keeps its last text. Children with other names are skipped.
					texts[node.Attributes["id"].Value] = node.InnerText;
				}
			}
		}

		// An id without a text comes back as itself.
		public static string GetText(this string id)
		{
			string text;
			if (id != null && texts.TryGetValue(id, out text))
			{
				return text;
			}
			return id;
		}
	}
}
