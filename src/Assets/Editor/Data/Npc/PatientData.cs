/*
 * holds a patient's id and the localization key of its reward text, which GetRewardText resolves
 * on every call
 */
namespace Veltafen.DataResources
{
	public class PatientData
	{
		private string id;
		private string rewardText;

		public PatientData(string id, string rewardText)
		{
			this.id = id;
			this.rewardText = rewardText;
		}

		public string GetId() { return id; }

		public string GetRewardText() { return Localization.GetText(rewardText); }
	}
}
