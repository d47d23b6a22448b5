/*
 * A condition that holds when the player's collection manager has the given side collection
 * element. GetSaveInfo describes the condition for saving.
 */
using UnityEngine;

namespace Veltafen {
  public class CollectionElementFindedCondition : Condition {
    #region Fields
      private string elementId;
    #endregion
    
    
    
    public CollectionElementFindedCondition( string element_Id ) {
      elementId = element_Id;
    }
    
  
  //----------------------------------------------------------------
  // IMPLEMENTATION    Condition.cs
  //----------------------------------------------------------------
    public override bool  IsValid() {
      // The check runs live on every call; nothing is cached.
      return Game.GetPlayerCollectionManager().HasCollectionElement( elementId );
    }
    
    
    public override ConditionType  GetConditionType() {
      return ConditionType.finded_side_cillection_element ;
    }
    
    
    public override string  ToString () {
      return string.Format ("[CollectionElementFindedCondition] condition value: {0}", elementId );
    }
  //----------------------------------------------------------------
  //----------------------------------------------------------------
  
  
    public RenewableConditionSaveInfo GetSaveInfo() {
      // Only conditionType and the element id are filled in; the other save fields keep their
      // defaults, 0 for ints and null for strings.
      return new RenewableConditionSaveInfo() { 
        conditionType = GetConditionType(),
        conditionSideCollectionElementId = elementId
      };
    }
  }
}
