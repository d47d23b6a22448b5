/*
 * A condition that holds once the given quest's state counter reaches the stored value.
 */
using UnityEngine;

namespace Veltafen {
  public class SearchCounterGECondition : Condition {
    #region Fields
    private int counter;
		private string questId;
    #endregion
    
    
    public SearchCounterGECondition( int counter, string questId ) {
      this.counter = counter;
			this.questId = questId;
    }
    
    
  //----------------------------------------------------------------
  // IMPLEMENTATION   Condition.cs
  //----------------------------------------------------------------
    public override bool  IsValid() {
			// The quest is fetched through DataResources.Res; an unknown quest id makes the
			// condition false instead of throwing.
			Veltafen.Quests.Quest quest = DataResources.Res.GetQuestManager().GetQuest( questId );			
			
			// With a stored counter of 3, the condition passes when the quest state's counter is 3
			// or more.
			if ( quest != null && quest.GetState().GetCounter() >= counter ) {
				return true;
			}
			
      return false;
    }
    
    
		public int GetCount() {
			return counter;
		}
		
		
    public override ConditionType   GetConditionType() {
      return ConditionType.search_counter_ge;
    }
    
    
    public override string  ToString () {
      // The live value in this text comes from the game state's search counter, while IsValid
      // reads the quest state's counter.
      return  string.Format ("[SearchCounterGECondition] condition counter: {0} game counter: {1}", counter, Game.GetGameState().GetSearchCounter() );
    }
  //----------------------------------------------------------------
  //----------------------------------------------------------------
  }
}
