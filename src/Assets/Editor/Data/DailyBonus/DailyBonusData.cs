/*
 * holds one day of the daily bonus: its day number, money type and count, a localization key for
 * the day label and two texture paths. The label is localized on every call, and each texture goes
 * through Utils.LoadTexture by ref into a field of its own, so whatever that call leaves there is
 * kept for the next call.
 */
using UnityEngine;

namespace Veltafen.DataResources
{
	// the money given on one day of the daily bonus
	public class DailyBonusData
	{
		private int day;
		private MoneyType moneyType;
		private int count;
		private string dayText;
		private string colorTexturePath;
		private string grayTexturePath;
		private Texture2D colorTexture;
		private Texture2D grayTexture;

		public DailyBonusData(int day, MoneyType moneyType, int count, string dayText, string colorTexturePath, string grayTexturePath)
		{
			this.day = day;
			this.moneyType = moneyType;
			this.count = count;
			this.dayText = dayText;
			this.colorTexturePath = colorTexturePath;
			this.grayTexturePath = grayTexturePath;
		}

		public int GetDay() { return day; }

		public MoneyType GetMoneyType() { return moneyType; }

		public int GetCount() { return count; }

		public string GetDayText() { return Localization.GetText(dayText); }

		public Texture2D GetColorTexture()
		{
			Utils.LoadTexture(ref colorTexture, colorTexturePath);
			return colorTexture;
		}

		public Texture2D GetGrayTexture()
		{
			Utils.LoadTexture(ref grayTexture, grayTexturePath);
			return grayTexture;
		}
	}
}
