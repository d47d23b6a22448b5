/*
 * A condition that holds while the quest manager reports the stored quest as running.
 */
using UnityEngine;

namespace Veltafen {
  public class QuestRunningCondition : Condition {
    #region Fields
      private string questId;
    #endregion
    
    
    
    public QuestRunningCondition( string qId ) {
      questId = qId;
    }
    
    
  //----------------------------------------------------------------
  // IMPLEMENTATION
  //----------------------------------------------------------------
    public override bool  IsValid() {
      // The check runs live, so the condition turns false again once the quest stops running.
      return Game.GetQuestManager().IsRunning( questId );
    }
    
    
    public override ConditionType  GetConditionType() {
      return ConditionType.quest_running;
    }
    
    
    public override string  ToString () {
      return  string.Format ("Quest running condition: quest id: {0}  running? : {1}", questId,  Game.GetQuestManager().IsRunning( questId ) ) ;
    }
  //----------------------------------------------------------------
  //----------------------------------------------------------------
  }
}
