/*
 * A condition that holds once the given quest's total patient counter reaches the stored
 * threshold; an unknown quest id makes it false.
 */
using UnityEngine;

using Veltafen;
using Veltafen.DataResources;

namespace Veltafen {
	public class TotalPatientCounterGeCondition : Condition {
		#region Fields
		private  string questId;
		private  int    totalCounter;
		#endregion
		
		
		
		public  TotalPatientCounterGeCondition( string questId,  int totalCounter ) {
			this.questId = questId;
			this.totalCounter = totalCounter;
		}		
	
	
	//----------------------------------------------------------------
	// IMPLEMENTATION    Condition.cs
	//----------------------------------------------------------------	
	  public override bool  IsValid() {
			Veltafen.Quests.Quest quest = Game.GetQuestManager().GetQuest( questId );
			// A missing quest gives false rather than an exception.
			if ( quest != null ) {
				// With totalCounter 10, the condition passes at a total counter of 10 or more and
				// fails at 9.
				if ( quest.GetState().GetTotalPatientCounter() >= totalCounter ) {
					return true;
				}
			}
	    return false;
	  }
	  
	  
	  public override ConditionType  GetConditionType() {
	    return ConditionType.total_patient_counter_ge;
	  }
	  
	  
	  public override string  ToString () {
	    // Shows only the stored threshold, not the quest's live counter.
	    return  string.Format ("Total patient counter condition for quest: {0} total counter {1}", questId, totalCounter);
	  }
	//----------------------------------------------------------------
	//----------------------------------------------------------------	
  }
}
