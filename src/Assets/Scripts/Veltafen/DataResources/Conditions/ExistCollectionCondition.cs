/*
 * A condition that holds when the player's collection manager reports that it has the collection
 * with the stored id.
 */
using UnityEngine;

namespace Veltafen {
  public class ExistCollectionCondition : Condition {
    #region Fields
      private string collectionId;
    #endregion
    
    
    
    public ExistCollectionCondition( string collectionId ) {
      this.collectionId = collectionId;
    }
    
    
  //----------------------------------------------------------------
  // IMPLEMENTATION    Condition.cs
  //----------------------------------------------------------------
    public override ConditionType  GetConditionType() {
      return ConditionType.exist_collection;
    }
  
    
    public override bool  IsValid() {
      if ( Game.GetPlayerCollectionManager().HasCollection( collectionId ) ) {
        return true;
      }
      return false;
    }
    
    
    public override string  ToString () {
      // Because this text calls IsValid, building it queries the collection manager again.
      return  string.Format ("exist collection condition for collection: " + collectionId + ", current state: " + IsValid() ) ;
    }
  //----------------------------------------------------------------
  //----------------------------------------------------------------
  }
}
