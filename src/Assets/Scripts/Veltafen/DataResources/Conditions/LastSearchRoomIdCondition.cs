/*
 * A condition that holds when the game state's last searched room id equals the stored room id. It
 * has a getter for that id and a save record that holds it.
 */
using UnityEngine;

namespace Veltafen {
  public class LastSearchRoomIdCondition : Condition {
    #region Fields
      private int roomId;
    #endregion
    
    
    
    public LastSearchRoomIdCondition( int rId ) {
      roomId = rId;
    }
    
    
    public int GetRoomId() {
      return roomId;
    }
  
  
  //----------------------------------------------------------------
  // IMPLEMENTATION  Condition.cs
  //----------------------------------------------------------------
    public override bool  IsValid() {
			// Integer equality: room 7 passes only while the last search room id is 7.
			if ( Game.GetGameState().GetLastSearchRoomId() == roomId ) {
				return true;
			}
			return false;
    }
    
    
    public override ConditionType   GetConditionType() {
      return ConditionType.last_search_room_id;
    }
    
    
    public override string  ToString() {
      return string.Format ("[LastSearchRoomIdCondition] condition id: {0} real id: {1}", roomId, Game.GetGameState().GetLastSearchRoomId());
    }
  //----------------------------------------------------------------
  //----------------------------------------------------------------  
  
  
    public RenewableConditionSaveInfo GetSaveInfo() {
      // Only conditionType and lastSearchRoomId are set; the rest of the shared record keeps its
      // defaults.
      return new RenewableConditionSaveInfo() { 
        conditionType = this.GetConditionType(),
        lastSearchRoomId = roomId
      };
    }
  }
}
