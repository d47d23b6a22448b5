/*
 * A condition that holds once the named game counter reaches a threshold; it exposes both numbers
 * so progress can be shown. With count 5, a counter of 4 fails and a counter of 5 or more passes.
 */
using UnityEngine;

namespace Veltafen {
  public class GameCounterVarGECondition : GameCounterBaseCondition {
    #region Fields
      private string    key;
      private int       count;
    #endregion
    
    
    
    public  GameCounterVarGECondition( string key, int count ) {
      this.key   = key;
      this.count = count;
    }
  
  
  //----------------------------------------------------------------
  // IMPLEMENTATION    Condition.cs
  //----------------------------------------------------------------
    public override ConditionType  GetConditionType() {
      return ConditionType.game_counter_var_ge ;
    }
    
    
    public override bool  IsValid() {
      // The counter is read live on every call, and the comparison includes the threshold itself.
      if ( Game.GetGameCountersManager().GetCounter ( key ) >= count ) {
        return true;
      }
      return false;
    }
    
    
    public override string  ToString () {
      return  string.Format ("Game counter greater or equal than condition for key: {0} and count: {1}\nCurrent condition state: {2}", key, count, IsValid() ) ;
    }
  //----------------------------------------------------------------
  //----------------------------------------------------------------
  
  
    public override int GetTotalCount() {
      return count;
    }
    
    
    public override int GetCurrentCount() {
      return Game.GetGameCountersManager().GetCounter( key );
    }
  }
}
