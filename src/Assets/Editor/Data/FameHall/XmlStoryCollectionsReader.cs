/*
 * Parses the "story_collection" nodes under the given parent into StoryCollectionData, reading id,
 * name, charge item id and chapter from attributes. Inside each collection, "element" children
 * become collection elements in document order, while "famehall_textures" and "story_panel"
 * children build the two texture sets. A collection that lacks either texture node gets null for
 * that set. When a required attribute is missing, the attribute indexer returns null, so reading
 * its Value throws a NullReferenceException and ends the whole read.
 */
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;
using System.Xml;

namespace Veltafen.DataResources
{
	public class XmlStoryCollectionsReader : IXmlReader<StoryCollectionData>
	{
		public XmlStoryCollectionsReader ()
		{
		}

		#region IXmlReader implementation

		public System.Collections.Generic.List<StoryCollectionData> Read (System.Xml.XmlNode parent)
		{
			List<StoryCollectionData> collections = new List<StoryCollectionData>();
			
			foreach(XmlNode xNode in parent.ChildNodes)
			{
				if(xNode.Name == "story_collection")
				{
					string id = xNode.Attributes["id"].Value;
					string name = xNode.Attributes["name"].Value;
					string chargeId = xNode.Attributes["charge_item_id"].Value;
					int chapter = int.Parse(xNode.Attributes["chapter"].Value);
					
					List<StoryCollectionElementData> elements = new List<StoryCollectionElementData>();
					FamehallStoryCollectionTextures fameHallTextures = null;

					StoryPanelCollectionTextures spcTextures = null;
					
					foreach(XmlNode xChild in xNode.ChildNodes)
					{
						if(xChild.Name == "element")
						{
							string elementId = xChild.Attributes["id"].Value;
							string elementName = xChild.Attributes["name"].Value;
							string elementTexture = xChild.Attributes["texture"].Value;
							
							elements.Add(new StoryCollectionElementData(elementId, elementName, elementTexture));
						}
						
						// If a collection has several nodes of this kind, each one overwrites the
						// last, so the final one wins; the same holds for story_panel.
						if(xChild.Name == "famehall_textures")
						{
							string colPath = xChild.Attributes["collected"].Value;
							string notColPath = xChild.Attributes["not_collected"].Value;
							
							fameHallTextures = new FamehallStoryCollectionTextures(colPath, notColPath);
						}
						
						if(xChild.Name == "story_panel")
						{
							string colPath = xChild.Attributes["collected"].Value;
							string notColPath = xChild.Attributes["not_collected"].Value;
							string backPath = xChild.Attributes["back"].Value;
							
							// Invariant culture keeps "1.5" parsing as one and a half whatever the
							// device's locale, where some cultures would expect a comma.
							float x = float.Parse(xChild.Attributes["x"].Value, CultureInfo.InvariantCulture);
							float y = float.Parse(xChild.Attributes["y"].Value, CultureInfo.InvariantCulture);
							float z = float.Parse(xChild.Attributes["z"].Value, CultureInfo.InvariantCulture);
							float w = float.Parse(xChild.Attributes["width"].Value, CultureInfo.InvariantCulture);
							float h = float.Parse(xChild.Attributes["height"].Value, CultureInfo.InvariantCulture);
							
							spcTextures = new StoryPanelCollectionTextures(colPath, notColPath, backPath, new Vector3(x, y, z), new Vector2(w, h));
						}
					}
					collections.Add(new StoryCollectionData(id, name, chargeId, elements, chapter, fameHallTextures, spcTextures));
				}
			}
			
			return collections;
		}

		#endregion
	}
}
