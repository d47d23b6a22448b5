/*
 * A condition that holds once the given quest's state has counted at least the required number of
 * kills for one enemy id.
 */
using UnityEngine;

namespace Veltafen {
  public class NumberKilledEnemiesGECondition : Condition {
    #region Fields
      private string enemyId;
      private int count;
			private string questId;
    #endregion
    
    
    
    public NumberKilledEnemiesGECondition( string qId, string eId, int c ) {
      enemyId = eId; count = c; questId = qId;
    }
    
    
  //----------------------------------------------------------------
  // IMPLEMENTATION     Condition.cs
  //----------------------------------------------------------------
    public override bool  IsValid() {
			// The quest is looked up by id on every call and used without a null check, so it must
			// be known to the quest manager.
			Veltafen.Quests.Quest quest = Game.GetQuestManager().GetQuest( questId );
			// With count 3, the condition passes at 3 kills and fails at 2.
			if ( quest.GetState().GetEnemyCounter( enemyId ) >= count ) {
        return true;
      }
      return false;
    }
    
    
    public override ConditionType  GetConditionType() {
      return ConditionType.number_killed_enemies_ge ;
    }
    //----------------------------------------------------------------
  //----------------------------------------------------------------
  }
}
