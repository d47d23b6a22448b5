/*
 * One rank of an achievement: its number, a target count used in its text, a localization key, its
 * rewards and the conditions that open it.
 */
using System.Collections.Generic;
using System.Text;

using Veltafen;
using Veltafen.DataResources;

namespace Veltafen.Achievments
{
	public class AchievmentRankData
	{
		private int rank;
		private int count;
		private string rankText;

		private List<Reward> rewards;
		private List<Condition> conditions;

		public AchievmentRankData (int rank, int count, string rankText, List<Reward> rankRewards, List<Condition> rankConditions)
		{
			this.rank = rank;
			this.rankText = rankText;

			this.rewards = rankRewards;
			this.conditions = rankConditions;
			this.count = count;
		}

		/// <summary>
		/// True only if every condition is valid. The loop stops at the first failure, and an empty
		/// list yields true.
		/// </summary>
		public bool VerifyConditions(){
			bool valid = true;
			foreach (Condition cond in conditions) {
				if (!cond.IsValid ()) {
					valid = false;
					break;
				} 
			}
			return valid;
		}

		public int Rank{get{return rank;}}
		public List<Reward> Rewards{get{return rewards;}}
		public List<Condition> Conditions{get{return conditions;}}
		/// <summary>
		/// Localizes the key, then puts count into the %count% placeholder: with count 10, "Kill
		/// %count% enemies" becomes "Kill 10 enemies".
		/// </summary>
		public string RankText{
			get{
				string dlocRankText = Localization.GetText(rankText);
				string retVal = TextUtils.ReplaceVar(dlocRankText, "%count%",count.ToString());				
				return retVal;
			}
		}

		/// <summary>
		/// Returns the first condition of type game_counter_var_ge, which the list row uses for its
		/// progress bar, or null if there is none.
		/// </summary>
		public GameCounterBaseCondition GetGameCounterCondition(){
			foreach (Condition cond in conditions) {
				if (cond.GetConditionType() == ConditionType.game_counter_var_ge) {
					return (GameCounterBaseCondition)cond;
				}
			}

			return null;
		}

		/// <summary>
		/// Uses RankText, so the printed text is localized, unlike AchievmentData.ToString.
		/// </summary>
		public override string ToString ()
		{
			StringBuilder sb = new StringBuilder ();
			sb.AppendFormat ("Rank: {0}", Rank);
			sb.AppendLine ();
			
			sb.AppendFormat ("Text: {0}", RankText);
			sb.AppendLine ();
			
			sb.AppendLine ("========Conditions:");
			foreach (Condition condition in conditions) {
				sb.AppendLine (condition.ToString ());
			}
			sb.AppendLine ("===================");
			sb.AppendLine ("========Rewards:");
			foreach (Reward reward in rewards) {
				sb.AppendLine (reward.ToString ());
			}
			sb.AppendLine ("=================");
			return sb.ToString ();	
		}
	}
}
