/*
 * Builds AchievmentData objects from the <achievment> children of an XML node, and hands each
 * <ranks> child to AchievmentRankDataReader.
 */
using System.Xml;
using System.Collections.Generic;

namespace Veltafen.Achievments
{
	public class AchievmentDataReader
	{
		public AchievmentDataReader (){
			
		}
		
		public List<AchievmentData> Read(XmlNode parent){
			
			List<AchievmentData> data = new List<AchievmentData> ();
			
			foreach (XmlNode node in parent.ChildNodes) {
				if (node.Name == "achievment") {
					// The id, name, description and texture attributes must each be present; other
					// child elements are skipped.
					string id = node.Attributes["id"].Value;
					string aname = node.Attributes["name"].Value;
					string text = node.Attributes["description"].Value;
					string texture = node.Attributes["texture"].Value;	
					
					List<AchievmentRankData> ard = new List<AchievmentRankData>();
					
					
					// Without a <ranks> child the achievement gets an empty rank list; with
					// several, the last one wins.
					foreach (XmlNode n in node.ChildNodes) {
						if (n.Name == "ranks") {							
							AchievmentRankDataReader r = new AchievmentRankDataReader (  );
							ard = r.Read (n);					
						}
					} 
					
					data.Add (new AchievmentData (id,aname, text, texture, ard)); 		
				}
				
			}
			return data;
		}
	}
}
