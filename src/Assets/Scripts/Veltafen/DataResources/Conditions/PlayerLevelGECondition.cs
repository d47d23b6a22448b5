/*
 * A condition that holds once the player's level is at least the stored level; a stored level of 5
 * passes at level 5 or above and fails at level 4.
 */
using UnityEngine;

namespace Veltafen {
  public class PlayerLevelGECondition : Condition {
    #region Fields
      private int  level;
    #endregion
    
    
    
    public PlayerLevelGECondition( int  lvl ) {
      level = lvl ;
    }
    
    
    /// <summary>
    /// Lets callers read the required level without evaluating the condition.
    /// </summary>
    public int  GetLevel() {
      return level;
    }
  //----------------------------------------------------------------
  // IMPLEMENTATION   Condition.cs
  //----------------------------------------------------------------
    public override bool  IsValid() {
      if ( Game.GetPlayerStats().GetLevel() >= level ) {
        return true;
      }
      return false;
    }
    
    
    public override ConditionType  GetConditionType() {
      return ConditionType.player_level_ge ;
    }
    
    
    public override string  ToString () {
      return  string.Format(@"[PlayerLevelGECondition condition level: {0}   Player level: {1}]", level, Game.GetPlayerStats().GetLevel());
    }

  //----------------------------------------------------------------
  //----------------------------------------------------------------
  }
}
