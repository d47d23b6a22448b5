/*
 * A condition that holds once the achievement manager reports the given rank of the given
 * achievement as opened. ConditionsReader builds it from achievment_rank_opened, using the
 * achievment_id and rank attributes.
 */
using UnityEngine;

namespace Veltafen {
  public class AchievmentRankOpenedCondition : Condition {
    #region Fields
      private string achievmentId;
      private int    rank;
    #endregion
    
    
    
    public AchievmentRankOpenedCondition( string achievmentId, int rank ) {
      this.achievmentId = achievmentId;
      this.rank = rank;
    }
    
  
  //----------------------------------------------------------------
  // IMPLEMENTATION    Condition.cs
  //----------------------------------------------------------------
    public override ConditionType  GetConditionType() {
      return ConditionType.achievment_rank_opened ;
    }
    
    
    /// <summary>
    /// The check runs live on each call, so the result changes as ranks open.
    /// </summary>
    public override bool  IsValid() {
      if ( Game.GetAchievmentManager().IsRankOpened ( achievmentId, rank ) ) {
        return true;
      }
      return false;
    }
    
    
    public override string  ToString() {
      // Because ToString calls IsValid, building this text queries the achievement manager.
      return string.Format ("Is rank opened condition for achievment: {0} for rank {1}.\nCurrent state of condition: {2}", achievmentId, rank,IsValid() );
    }
  //----------------------------------------------------------------
  //----------------------------------------------------------------
  
  
  }
}
