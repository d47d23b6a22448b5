/*
 * Picks one localized tip at random: GetRandomTip maps a random number onto the tips_ids table
 * with a remainder and passes the chosen id to Localization.GetText, which returns the translated
 * text.
 */
using System;
using Veltafen.DataResources;

namespace Veltafen
{
	public class TipsManager
	{
		private string[] tips_ids = {
			"tips_001",
			"tips_002",
			"tips_003",
			"tips_004",
			"tips_005",
			"tips_006",
			"tips_007",
			"tips_008",
			"tips_009",
			"tips_010",
			"tips_011",
			"tips_012",
			"tips_013",
			"tips_014",
			"tips_015",
			"tips_016",
			"tips_017",
			"tips_018",
			"tips_019",
			"tips_020",
			"tips_021",
			"tips_022",
			"tips_023",
			"tips_024",
			"tips_025",
			"tips_026",
			"tips_027",
			"tips_028",
			"tips_029",
			"tips_030",
			"tips_031",
			"tips_032",
			"tips_033",
			"tips_034",
			"tips_035",
			"tips_036",
			"tips_037",
			"tips_038",
			"tips_039",
			"tips_040",
			"tips_041",
			"tips_043",
			"tips_044",
			"tips_045",
			"tips_046",
			"tips_047",
			"tips_048",
			"tips_049"
		};

		public string GetRandomTip()
		{
			// With the 48 ids listed, a Next() result of 100 gives 100 % 48 = 4, which selects
			// "tips_005".
			int randomIndex = Utils.Random.Next() % tips_ids.Length;
			return Localization.GetText(tips_ids[randomIndex]);
		}
	}
}
