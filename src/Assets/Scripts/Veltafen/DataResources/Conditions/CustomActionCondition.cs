/*
 * A condition met by a named action rather than by game state. IsValid always returns false, and
 * callers match an action through IsValidForAction instead.
 */
using UnityEngine;

namespace Veltafen {
  public class CustomActionCondition : Condition {
    #region Fields
      private string actionName;
    #endregion


    public CustomActionCondition( string actionName ) {
      this.actionName = actionName;
    }

  //----------------------------------------------------------------
  // IMPLEMENTATION    Condition.cs
  //----------------------------------------------------------------
    public  string GetActionName() {
      return actionName;
    }
    
    
    public override ConditionType  GetConditionType() {
      return ConditionType.custom_action;
    }
    
    
    public override bool  IsValid() {
      return false;
    }
		
    
		/// <summary>
		/// The comparison is exact and case-sensitive; a null actionName matches only a null
		/// action.
		/// </summary>
		public bool IsValidForAction( string action ) {
			if ( action == actionName ) {
				return true;
			}
			return false;
		}
  //----------------------------------------------------------------
  //----------------------------------------------------------------
  }
}
