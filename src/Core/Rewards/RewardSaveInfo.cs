/*
 * A serializable record of a reward's item id, count and type.
 */
namespace Veltafen
{
	[System.Serializable]
	public class RewardSaveInfo
	{
		public string elementId;
		public int count;
		public RewardType rewardType;
	}
}
