/*
 * A reward that grants a fixed amount of experience and can describe itself for saving.
 */
namespace Veltafen
{
	public class ExpReward : Reward
	{
		int count;

		public ExpReward(int count)
		{
			this.count = count;
			rewardType = RewardType.exp;
		}

		public override int GetCount()
		{
			return count;
		}

		// the player's exp bonus applies
		public override void Process()
		{
			Game.GetPlayerStats().AddExp(count, true);
		}

		public override RewardSaveInfo GetSaveInfo()
		{
			// Exp has no item, so only the count and type carry data.
			return new RewardSaveInfo {elementId = string.Empty, count = count, rewardType = rewardType};
		}

		public override string ToString()
		{
			return string.Format("exp reward: {0}", count);
		}
	}
}
