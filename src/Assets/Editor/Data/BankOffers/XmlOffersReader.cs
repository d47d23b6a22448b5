/*
 * Builds OfferPack objects from XML: each "pack" child of the given node becomes one pack, and
 * each of its "element" children becomes a tool, food or bonus offer element, chosen by its type
 * attribute. Other child nodes at either level are ignored, and packs keep their XML order.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class XmlOffersReader : IXmlReader<OfferPack>
	{
		public XmlOffersReader ()
		{
		}
		
		#region IXmlReader implementation
		public List<OfferPack> Read (System.Xml.XmlNode parent)
		{
			List<OfferPack> offers = new List<OfferPack>();
			
			foreach(XmlNode offerNode in parent.ChildNodes)
			{
				if(offerNode.Name == "pack")
				{
					string packId = Extensions.GetStringAttribute(offerNode, "id");
					string packName = Extensions.GetStringAttribute(offerNode, "name");
					float realPrice = Extensions.GetFloatAttribute(offerNode, "price");
					string appleId = Extensions.GetStringAttribute(offerNode , "app_store_id");
					string texturePath = Extensions.GetStringAttribute(offerNode, "texture");
					
					List<OfferElement> offerElements = new List<OfferElement>();
						
						// A pack with no element children is still created, with an empty element
						// list.
						foreach(XmlNode elementNode in offerNode.ChildNodes)
						{
							if(elementNode.Name == "element")
							{
								string elementId = Extensions.GetStringAttribute(elementNode, "id");
								string type = Extensions.GetStringAttribute(elementNode, "type");	
								int count = Extensions.GetIntAttribute(elementNode, "count");	
								// The type is trimmed and lower-cased first, so " Tool " and
								// "FOOD" both match.
								switch(type.Trim().ToLower())
								{
									case "tool":
										offerElements.Add(new ToolOfferElement(elementId, count));
										break;
		
									case "food":
										offerElements.Add(new FoodOfferElement(elementId, count));
										break;
		
									case "bonus":
										offerElements.Add(new BonusOfferElement(elementId, count));
										break;
									default:
										// An unknown type is logged and that element is skipped;
										// the rest of the pack is still read and the pack is still
										// added.
										UnityEngine.Debug.LogError("undefined offer type: " + type);
										break;
								}
							}
						}
					OfferPack offer = new OfferPack(packId, packName, realPrice, appleId, offerElements, texturePath);
					offers.Add(offer);
				}
			}
			return offers;
		}
		#endregion
	}
}
