/*
 * Forwards an achievement id with its old and new rank to the action set on the base handler, if
 * there is one.
 */
using System;
using UnityEngine;

[AddComponentMenu("Achievments/Achievment Rank Changed Handler")]
public class AchievmentRankChangedHandler : BaseHandler<Action<string,int,int>>
{
	public AchievmentRankChangedHandler ()	{}
	
	public void OnAchievmentRankChanged(string achievmentId, int oldRank, int newRank){
		if (action != null)
			this.action.Invoke(achievmentId, oldRank, newRank);
	}
}
