/*
 * A reward that grants a fixed amount of silver and can describe itself for saving.
 */
namespace Veltafen
{
	public class SilverReward : Reward
	{
		int count;

		public SilverReward(int count)
		{
			this.count = count;
			rewardType = RewardType.silver;
		}

		public override int GetCount()
		{
			return count;
		}

		// the player's silver bonus applies
		public override void Process()
		{
			Game.GetPlayerStats().AddSilver(count, true);
		}

		public override RewardSaveInfo GetSaveInfo()
		{
			// Silver has no item, so only the count and type carry data.
			return new RewardSaveInfo {elementId = string.Empty, count = count, rewardType = rewardType};
		}

		public override string ToString()
		{
			return string.Format("silver reward: {0}", count);
		}
	}
}
