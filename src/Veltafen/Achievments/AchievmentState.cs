/*
 * Holds an achievement id and its current rank; new states and ResetRank start at rank 0, and
 * SetRank stores any value without checks.
 */
namespace Veltafen.Achievments {
	public class AchievmentState {
		private string id;
		private int rank = 0;
		
		public AchievmentState(string aid, int rank) {
			this.id = aid;
			this.rank = rank;
		}

		public void ResetRank() {
			rank = 0;
		}
		
		public string Id {
			get { return id; }
		}
		
		public int Rank { get { return rank; } }
		
		public void SetRank(int r) {
			rank = r;
		}

		public static AchievmentState GetDefaultState(string aid) {
			return new AchievmentState(aid, 0);
		}
	}
}
