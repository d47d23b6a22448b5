/*
 * A percentage-chance condition that rolls a new random number each time it is checked.
 * GetSaveInfo returns a save record that holds the percentage.
 */
using UnityEngine;


namespace Veltafen {
  public class RandomCondition : Condition {
    #region Fields
      private int rndValue;
    #endregion
    
    
    public RandomCondition( int val ) {
      rndValue = val;
    }
    
  //----------------------------------------------------------------
  // IMPLEMENTATION   Condition.cs
  //----------------------------------------------------------------
    public override bool  IsValid() {
      // Random.value lies in [0,1], so the roll runs from 0 to 100. A value of 30 passes about 30%
      // of checks, 100 or more always passes, and a negative value never does; two checks in a row
      // can disagree.
      if ( Random.value*100 <= rndValue ) {
        return true;
      }
      return false;
    }
    
    
    public override ConditionType   GetConditionType() {
      return ConditionType.random;
    }
    
    
    public override string  ToString () {
      return  string.Format ("[RandomCondition] condition value: {0}", rndValue ) ;
    }
  //----------------------------------------------------------------
  //----------------------------------------------------------------
  
  
    public RenewableConditionSaveInfo GetSaveInfo() {
      return new RenewableConditionSaveInfo() { 
        conditionType = GetConditionType(),
        randomPercent = rndValue
      };
    }
  }
}
