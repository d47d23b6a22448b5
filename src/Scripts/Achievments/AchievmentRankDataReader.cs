/*
 * Parses the <rank> children of a <ranks> node into AchievmentRankData, reading conditions and
 * rewards through ConditionsReader and RewardsReader.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.Achievments
{
	public class AchievmentRankDataReader
	{
		public AchievmentRankDataReader ()
		{	
		}
		
		public List<AchievmentRankData> Read (System.Xml.XmlNode parent)
		{
			List<AchievmentRankData> data = new List<AchievmentRankData>();

			foreach (XmlNode node in parent.ChildNodes) {
				if (node.Name == "rank") {

					// index and count must be integer text, since int.Parse throws otherwise;
					// index becomes the rank number that GetRankData matches.
					int index = int.Parse (node.Attributes ["index"].Value);
					int count = int.Parse (node.Attributes ["count"].Value);
					string descrip = node.Attributes ["description"].Value;

					// A rank without a <conditions> or <rewards> child passes null for that list;
					// if either appears more than once, the last one wins.
					List<Condition> conds = null;
					List<Reward> rew = null;

					foreach (XmlNode n in node.ChildNodes) {
						if (n.Name == "conditions") {
							ConditionsReader conR = new ConditionsReader ();
							conds = conR.Read (n);
						}
						if (n.Name == "rewards") {
							RewardsReader rewR = new RewardsReader ();
							rew = rewR.Read (n);
						}
					}
			
					data.Add (new AchievmentRankData (index, count, descrip, rew, conds));
				}
			}

			return data;
		}
	}
}
