/*
 * A condition that holds while the game state's current game mode equals the stored GameMode.
 * ConditionsReader parses that mode from the value attribute with Enum.Parse.
 */
using UnityEngine;

namespace Veltafen {
  public class CurrentGameModeIsCondition : Condition {
    #region Fields
      private GameMode gameMode;
    #endregion
    
    
    
    public CurrentGameModeIsCondition( GameMode gm ) {
      gameMode = gm;
    }
  
  
  //----------------------------------------------------------------
  // IMPLEMENTATION      Condition.cs
  //----------------------------------------------------------------
    public override bool  IsValid() {
      // Exact equality, compared against the live mode on every call.
      if ( Game.GetGameState().GetGameMode () == gameMode ) {
        return true;
      }
      return false;
    }
    
    public override ConditionType   GetConditionType() {
      return ConditionType.current_game_mode_is;
    }
    
    
    public override string  ToString () {
      return  string.Format ("condition game mode: {0}, current game mode: {1}", gameMode, Game.GetGameState().GetGameMode() );
    }
  //----------------------------------------------------------------
  //----------------------------------------------------------------
  }
}
