/*
 * Models rewards that grant a counted amount of one catalogue element and can be applied and
 * saved. Each concrete reward stores an element id and count, sets the inherited rewardType in its
 * constructor, and on Process adds the count to the matching inventory sub-manager reached through
 * Game.GetInventoryManager. GetSaveInfo packs the same id, count and type into a RewardSaveInfo,
 * so a saved reward can be rebuilt from those three values.
 */
namespace Veltafen
{
    public abstract class Reward
    {
        /// <summary>
        /// Set once by each subclass constructor; read back by GetRewardType and written into save
        /// info.
        /// </summary>
        protected RewardType rewardType;

		/// <summary>
		/// Each call adds the count again; the reward keeps no record of having been processed.
		/// </summary>
		public abstract void Process ();
		public abstract int GetCount ();
		public abstract RewardSaveInfo GetSaveInfo ();

        public RewardType GetRewardType()
        {
            return rewardType;
        }
    }

	/// <summary>
	/// Adds access to the id of the granted element, shared by all the reward kinds below.
	/// </summary>
	public abstract class ElementReward : Reward {
		public abstract string GetElementId ();
	}

	public class WeaponReward : ElementReward
    {
		string weaponId;
		int count;

		public WeaponReward (string weaponId, int count)
        {
			this.weaponId = weaponId;
			this.count = count;
            rewardType = RewardType.weapon;
        }

		public override int GetCount ()
		{
			return count;
		}

		public override void Process ()
		{
			// Weapons go to the same "other" inventory manager as charge rewards, not to a
			// weapon-specific one.
			Game.GetInventoryManager().GetOtherManager().AddItem(weaponId, count);
		}

		public override RewardSaveInfo GetSaveInfo ()
		{
			// Holds the same fields given to the constructor, so a WeaponReward can be rebuilt
			// from the save record.
			return new RewardSaveInfo {elementId = weaponId, count = count, rewardType = rewardType};
		}

		public override string ToString ()
		{
			return string.Format ("weapon reward: {0}  count: {1}", 
			                      weaponId, count);
		}

		public override string GetElementId ()
		{
			return weaponId;
		}
	}

	public class BonusReward : ElementReward
    {
		string bonusId;
		int count;
        
		public BonusReward(string bonusId, int count)
		{
			this.bonusId = bonusId;
			this.count = count;
            rewardType = RewardType.bonus;
        }

		public override int GetCount ()
		{
			return count;
		}

		public override void Process ()
		{
			// Bonus ids go to the bonus manager; the count is passed through unchanged.
			Game.GetInventoryManager().GetBonusManager().AddItem(bonusId, count);
		}

		public override RewardSaveInfo GetSaveInfo ()
		{
			return new RewardSaveInfo {elementId = bonusId, count = count, rewardType = rewardType};
		}

		public override string ToString ()
		{
			return string.Format ("bonus reward: {0}  count: {1}", 
			                      bonusId, count);
		}

		public override string GetElementId ()
		{
			return bonusId;
		}
	}

	public class FoodReward : ElementReward
    {
		string foodId;
		int count;

        public FoodReward(string foodId, int count)
		{
			this.foodId = foodId;
			this.count = count;
            rewardType = RewardType.food;
        }

		public override int GetCount ()
		{
			return count;
		}

		public override void Process ()
		{
			// Food ids are added to the food manager with the stored count.
			Game.GetInventoryManager().GetFoodManager().AddItem(foodId, count);
		}

		public override RewardSaveInfo GetSaveInfo ()
		{
			return new RewardSaveInfo {elementId = foodId, count = count, rewardType = rewardType};
		}

		public override string ToString ()
		{
			return string.Format ("food reward: {0} count: {1}",
			                      foodId, count);
		}

		public override string GetElementId ()
		{
			return foodId;
		}
	}

	public class ChargeReward : ElementReward
	{
		string chargeId;
		int count;

		public ChargeReward(string chargeId, int count)
		{
			this.chargeId = chargeId;
			this.count = count;
			rewardType = RewardType.charge;
		}

		public override int GetCount ()
		{
			return count;
		}

		public override void Process ()
		{
			// Charge elements share the "other" manager with weapons.
			Game.GetInventoryManager().GetOtherManager().AddItem(chargeId, count);
		}

		public override RewardSaveInfo GetSaveInfo ()
		{
			return new RewardSaveInfo {elementId = chargeId, count = count, rewardType = rewardType};
		}

		public override string GetElementId ()
		{
			return chargeId;
		}
	}

	public class ToolReward : ElementReward {
		string toolId;
		int count;
		
		public ToolReward(string tid, int count) {
			this.toolId = tid;
			this.count = count;
            rewardType = RewardType.tool;
		}
		
		public override int GetCount () {
			return count;
		}
		
		public override void Process () {
			// Tool rewards feed the tool manager.
			Game.GetInventoryManager().GetToolManager().AddItem(toolId, count);
		}
		
		public override RewardSaveInfo GetSaveInfo () {
			return new RewardSaveInfo {elementId = toolId, count = count, rewardType = rewardType};
		}
		
		public override string ToString () {
			return string.Format ("tool reward: {0}  count: {1}", 
			                      toolId, count);
		}

		public override string GetElementId ()
		{
			return toolId;
		}
	}

	
}
