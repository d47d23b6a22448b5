/*
 * A condition that holds only while the game state's current chapter equals the stored chapter;
 * chapter 3 passes in chapter 3 and fails in 2 or 4.
 */
using UnityEngine;

namespace Veltafen {
  public class CurrentChapterEqualCondition : Condition {
    #region Fields
      private int  chapter;
    #endregion
    
    
    
    public CurrentChapterEqualCondition( int  ch ) {
      chapter = ch;
    }
    
  //----------------------------------------------------------------
  // IMPLEMENTATION     Condition.cs
  //----------------------------------------------------------------
    public override ConditionType  GetConditionType() {
      return ConditionType.current_chapter_equal ;
    }
    
    
    public override bool  IsValid() {
      if ( Game.GetGameState().GetChapter() == chapter ) {
        return true;
      }
      return false;
    }
    
      
    public override string  ToString () {
      // Reports both the required chapter and the live chapter, so a failed check can be traced.
      return  string.Format(@"[CurrentChapterEqualCondition  Condition chapter: {0} Current chapter: {1}]", chapter, Game.GetGameState().GetChapter());
    }
  //----------------------------------------------------------------
  //----------------------------------------------------------------
  }
}
