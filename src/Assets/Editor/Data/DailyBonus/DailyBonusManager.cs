/*
 * keeps the <day> nodes as DailyBonusData in XML order and looks a day up by its number
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class DailyBonusManager
	{
		private List<DailyBonusData> days;

		public DailyBonusManager(List<DailyBonusData> days)
		{
			this.days = days;
		}

		public DailyBonusData GetDailyBonusData(int day)
		{
			// linear search returning the first match, so with a repeated day number the earlier
			// node wins; a day not in the XML gives null, which callers must check
			foreach (DailyBonusData data in days)
			{
				if (data.GetDay() == day)
				{
					return data;
				}
			}
			return null;
		}

		public static DailyBonusManager Read(XmlNode parent)
		{
			List<DailyBonusData> days = new List<DailyBonusData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "day")
				{
					days.Add(new DailyBonusData(node.GetIntAttribute("day"),
						(MoneyType)System.Enum.Parse(typeof(MoneyType), node.GetStringAttribute("money")), node.GetIntAttribute("count"),
						node.GetStringAttribute("text"), node.GetStringAttribute("color_texture"), node.GetStringAttribute("gray_texture")));
				}
			}
			return new DailyBonusManager(days);
		}
	}
}
