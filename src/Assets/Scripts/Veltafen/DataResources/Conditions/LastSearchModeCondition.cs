/*
 * A condition that holds while the game state's current game mode equals the stored mode. It
 * reports its type as last_search_room_mode, and ConditionsReader builds it from last_search_mode.
 */
using UnityEngine;

namespace Veltafen {
  public class LastSearchModeCondition : Condition {
    #region Fields
      private GameMode mode;
    #endregion
    
    
    
    public LastSearchModeCondition( GameMode mode ) {
      this.mode = mode;
    }
  
  
  //----------------------------------------------------------------
  //----------------------------------------------------------------
    public override bool  IsValid() {
			// Reads the current game mode on each call, the same state that
			// CurrentGameModeIsCondition compares.
			if ( Game.GetGameState().GetGameMode() == mode ) {
				return true;
			}
			return false;
    }
    
    
    public override ConditionType   GetConditionType() {
      return ConditionType.last_search_room_mode;
    }
    
    
    public override string  ToString() {
      return string.Format ( "[LastSearchModeCondition] condition mode: {0}    game mode: {1}", mode, Game.GetGameState().GetGameMode() );
    }
  //----------------------------------------------------------------
  //----------------------------------------------------------------
  }
}
