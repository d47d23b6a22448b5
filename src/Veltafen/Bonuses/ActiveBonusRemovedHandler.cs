/*
 * Forwards a bonus-removed notification to the action registered on the base handler, if there is
 * one.
 */
using UnityEngine;
using System;

[AddComponentMenu("Game/Bonuses/Active Bonus Removed Handler")]
public class ActiveBonusRemovedHandler : BaseHandler<Action<Veltafen.ActiveBonusInfo>> {
	public void OnActiveBonusRemoved(Veltafen.ActiveBonusInfo info) {
		if(action != null) {
			action(info);
		}
	}
}
