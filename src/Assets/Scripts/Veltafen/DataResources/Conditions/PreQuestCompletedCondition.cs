/*
 * A condition that holds once the quest manager, reached through DataResources.Res, reports the
 * stored prerequisite quest as completed.
 */
using UnityEngine;

namespace Veltafen {
  public class PreQuestCompletedCondition : Condition {
    #region Fields
      private string preQuestId;
    #endregion
    
    
    
    public PreQuestCompletedCondition( string pqId ) {
      preQuestId = pqId;
    }
  
  
  //----------------------------------------------------------------
  // IMPLEMENTATION   Condition.cs
  //----------------------------------------------------------------
    public override bool  IsValid() {
      // The check runs live on each call, so it turns true as soon as that quest counts as
      // completed.
      return  DataResources.Res.GetQuestManager().IsCompleted( preQuestId);
    }
    
    
    public override ConditionType  GetConditionType() {
      return ConditionType.pre_quest;
    }
    
    
    public override string  ToString () {
      return  string.Format ("[PreQuestCompletedCondition] pre quest id: {0}", preQuestId);
    }
  //----------------------------------------------------------------
  //----------------------------------------------------------------
  }
}
