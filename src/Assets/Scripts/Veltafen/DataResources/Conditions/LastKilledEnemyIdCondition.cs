/*
 * A condition that holds when the enemy manager singleton's last killed enemy id equals the stored
 * enemy id.
 */
using UnityEngine;

using Veltafen.DataResources;

namespace Veltafen {
  public class LastKilledEnemyIdCondition : Condition {
    #region Fields
      private string enemyId;
    #endregion
    
    
    
    public LastKilledEnemyIdCondition( string eId ) {
      enemyId = eId;
    }
  
  
  
  //----------------------------------------------------------------
  // IMPLEMENTATION  Condition.cs
  //----------------------------------------------------------------
    public override bool  IsValid() {
			// The singleton is used without a check, so an EnemyManager must exist whenever this
			// method or ToString runs.
			if ( Singleton<EnemyManager>.GetSingleton(false).GetLastKilledEnemy() == enemyId ) {
          return true;
      }
      return false;
    }
    
    
    public override ConditionType   GetConditionType() {
      return ConditionType.last_killed_enemy_id;
    }
    
    public override string  ToString () {
      return  string.Format ("LastKilledEnemyIdCondition: condition enemy id: {0}  real enemy id: {1}", enemyId, Singleton<EnemyManager>.GetSingleton(false).GetLastKilledEnemy() );
    }
  //----------------------------------------------------------------
  //----------------------------------------------------------------  
  }
}
