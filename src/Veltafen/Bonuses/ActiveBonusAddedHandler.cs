/*
 * Forwards a bonus-added notification to the action registered on the base handler, and does
 * nothing when none is registered.
 */
using UnityEngine;
using System;

[AddComponentMenu("Game/Bonuses/Active Bonus Added Handler")]
public class ActiveBonusAddedHandler : BaseHandler<Action<Veltafen.ActiveBonusInfo>> {
	public void OnBonusAdded(Veltafen.ActiveBonusInfo info) {
		if(action != null) {
			action(info);
		}
	}
}
