/*
 * Turns the reward children of an element into Reward objects, one per reward element, in document
 * order.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen
{
	// <reward type="exp|silver" count="N"/>, <reward type="tool|food|bonus|weapon|charge" id="..." count="N"/>
	public class RewardsReader
	{
		public List<Reward> Read(XmlNode parent)
		{
			List<Reward> result = new List<Reward>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name != "reward")
					continue;
				int count = node.GetIntAttribute("count");
				// Enum.Parse is case-sensitive and throws on a type name that is not a RewardType
				// member. Exp and silver ignore any id attribute, and a parsed type not listed in
				// this switch adds nothing.
				switch ((RewardType)System.Enum.Parse(typeof(RewardType), node.GetStringAttribute("type")))
				{
					case RewardType.exp: result.Add(new ExpReward(count)); break;
					case RewardType.silver: result.Add(new SilverReward(count)); break;
					case RewardType.tool: result.Add(new ToolReward(node.GetStringAttribute("id"), count)); break;
					case RewardType.food: result.Add(new FoodReward(node.GetStringAttribute("id"), count)); break;
					case RewardType.bonus: result.Add(new BonusReward(node.GetStringAttribute("id"), count)); break;
					case RewardType.weapon: result.Add(new WeaponReward(node.GetStringAttribute("id"), count)); break;
					case RewardType.charge: result.Add(new ChargeReward(node.GetStringAttribute("id"), count)); break;
				}
			}
			return result;
		}
	}
}
