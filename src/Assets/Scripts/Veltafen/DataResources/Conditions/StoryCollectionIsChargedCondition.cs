/*
 * A condition that holds when the player's story collection manager reports the stored collection
 * set as collected. ConditionsReader builds it from story_collection_is_charged, using the
 * collection_id attribute.
 */
using UnityEngine;

namespace Veltafen {
  public class StoryCollectionIsChargedCondition : Condition {
    #region Fields
      private string collectionId;
    #endregion
    
    
    
    public StoryCollectionIsChargedCondition( string cId ) {
      collectionId = cId;
    }
    
    
    /// <summary>
    /// Exposes the stored id, so callers can find which collection this condition tracks.
    /// </summary>
    public string GetCollectionId() { return collectionId; }
  
  
    //----------------------------------------------------------------
    // IMPLEMENTATION    Condition.cs
    //----------------------------------------------------------------
      public override bool  IsValid() {
        if ( Game.GetPlayerStoryCollectionManager().IsCollectedSet(collectionId) ) {
          return true;
        }
        return false;
      }    
      
      
      public override ConditionType  GetConditionType() {
        return ConditionType.story_collection_is_charged;
      }
    //----------------------------------------------------------------
    //----------------------------------------------------------------    
  }
}
