/*
 * A condition that holds when the game state's last charged collection id equals the stored
 * collection id. ConditionsReader builds it from collection_is_charged.
 */
using UnityEngine;

namespace Veltafen {
  public class LastChargedCollectionIsCondition : Condition {
    #region Fields
      private string collectionId;
    #endregion
    
    
    
    public LastChargedCollectionIsCondition( string collectionId ) {
      this.collectionId = collectionId;
    }
    
  
  //----------------------------------------------------------------
  // IMPLEMENTATION    Condition.cs
  //----------------------------------------------------------------
    public override ConditionType  GetConditionType() {
      return ConditionType.last_charged_collection_is ;
    }
    
    
    public override bool  IsValid() {
      // Plain string equality, so the ids must match exactly, including case.
      if ( Game.GetGameState().GetLastChargedCollection() == collectionId ) {
        return true;
      }
      return false;
    }
    
    
    /// <summary>
    /// Exposes the stored id, so callers can see which collection this condition waits for.
    /// </summary>
    public string GetCollectionId() { return collectionId; }
    
    
    public override string  ToString () {
      return  string.Format ("last charge collection condition: id: {0}  game state is: {1}", collectionId, Game.GetGameState().GetLastChargedCollection() );
    }
  //----------------------------------------------------------------
  //----------------------------------------------------------------
  }
}
