/*
 * Pairs one achievement's definition with its rank state and moves that rank up one step at a
 * time. Verify checks the next rank's conditions, raises the rank, reports progress to the
 * game-center manager, asks the manager to reset the achievement's counter and sends the old and
 * new rank.
 */
using UnityEngine;

using Veltafen;
using Veltafen.DataResources;


namespace Veltafen.Achievments
{
	public class Achievment
	{
		private AchievmentData achievmentData;
		private AchievmentState achievmentState;

		public Achievment (AchievmentData aData)
		{
			achievmentData = aData;
		}

		public void SetState(AchievmentState state){
			this.achievmentState = state;
		}

		public AchievmentData Data{
			get{return achievmentData;}
		}

		public AchievmentState State{
			get{return achievmentState;}
		}

		/// <summary>
		/// Rank that would open next: with a stored rank of 2 this returns 3. It reads the state,
		/// so SetState must run first.
		/// </summary>
		public int NextNotOpenedRank{
			get{
			return achievmentState.Rank + 1;}
		}

		public void ResetState(){
			if (achievmentState != null) {
				achievmentState.ResetRank ();
			}
		}

		// метод вызывается при увеличении счетчика игры
		public void Verify(){
			// Stops at MAX_RANK and moves up at most one rank per call, even if the counter
			// already meets several ranks.
			if (achievmentState.Rank + 1 <= AchievmentManager.MAX_RANK 
			    && achievmentData.VerifyRank(achievmentState.Rank + 1)) { // все условия успешны, можно забирать награду
				Debug.Log ("conditions for rank: "+(achievmentState.Rank + 1)+" valid for achievmnet: "+achievmentData.Id); 
				achievmentState.SetRank(achievmentState.Rank +1);

				if (Game.GetGameCenterManager ().HasAchievment (achievmentData.Id)) {
					// Only three progress steps are reported: rank 1 gives 33, rank 2 gives 66,
					// and ranks 3 to 5 all give 100.
					if (achievmentState.Rank == 1) {
						Game.GetGameCenterManager().ReportProgress(achievmentData.Id, 33.0f);
					} else if (achievmentState.Rank == 2) {
						Game.GetGameCenterManager().ReportProgress(achievmentData.Id, 66.0f);
					} else if (achievmentState.Rank > 2) {
						Game.GetGameCenterManager().ReportProgress(achievmentData.Id, 100.0f);
					}
				}

				Game.GetAchievmentManager().ResetAchievmentCounter(achievmentData.Id);

				MessageSender.SendAchievmentRankChangedMessage(achievmentData.Id, achievmentState.Rank - 1, achievmentState.Rank);	
			}
		}	
	}
}
