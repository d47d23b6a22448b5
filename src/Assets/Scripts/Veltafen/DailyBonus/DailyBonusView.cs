/*
 * Shows one day's entry of a daily bonus: Init fills the count and day labels from the given bonus
 * data and sets the colored medal texture once the bonus is received, or the gray one otherwise.
 */
using UnityEngine;

namespace Veltafen {
	[AddComponentMenu("Game/DailyBonus/View")]
	public class DailyBonusView : MonoBehaviour, IGameObject, IDataView<DailyBonusView.Data>  {
		public class Data {
			public DataResources.DailyBonusData BonusData { get; set; }
			public bool Received { get; set; }
		}
		public int day;
		public SpriteText countText;
		public SpriteText dayText;
		public SpriteBase medalTexture;


		public void Init(Data data) {

			countText.Text = data.BonusData.GetCount().ToString();
			dayText.Text = data.BonusData.GetDayText();
			if(data.Received){
				medalTexture.SetTex(data.BonusData.GetColorTexture());
			}else{
				medalTexture.SetTex(data.BonusData.GetGrayTexture());
			}
		}


		public void ResetView() {

		}


		public GameObject GetGameObject() {
			return gameObject;
		}

		/// <summary>
		/// Returns the day number set in the inspector, not anything taken from the data passed to
		/// Init.
		/// </summary>
		public int GetDay(){
			return day;
		}
	}
}
