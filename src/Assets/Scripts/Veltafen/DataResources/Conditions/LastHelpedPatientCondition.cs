/*
 * A condition that holds while the game state's last helped patient id equals the stored patient
 * id. GetSaveInfo lets the condition be described for saving.
 */
using UnityEngine;

namespace Veltafen {
  public class LastHelpedPatientCondition : Condition {
    #region Fields
      private string patientId;
    #endregion
    
    
    
    public LastHelpedPatientCondition( string pId ) {
      patientId = pId;
    }
  
  
  //----------------------------------------------------------------
  // IMPLEMENTATION  Condition.cs
  //----------------------------------------------------------------
    public override bool  IsValid() {
			// Ordinal string equality; a null stored id matches only a null last patient.
			if ( Game.GetGameState().GetLastHelpedPatient() == patientId ) {
				return true;
			}
      return false;
    }
    
    
    public override ConditionType   GetConditionType() {
      return ConditionType.last_helped_patient;
    }
    
    
    public override string  ToString () {
      return   string.Format ("last helped patient condition: condition patient: {0}, real patient: {1}", patientId, Game.GetGameState().GetLastHelpedPatient()); 
    }
  //----------------------------------------------------------------
  //----------------------------------------------------------------  
  
  
    public RenewableConditionSaveInfo GetSaveInfo() {
      // Fills only conditionType and patientId in the shared save record.
      return new RenewableConditionSaveInfo() { 
        conditionType = GetConditionType(),
        patientId = patientId
      };
    }
  }
}
