/*
 * Forwards a player-stats change to the registered callback, or drops it when no callback is set.
 */
using Veltafen.PlayerAPI;
using System;
using UnityEngine;

[AddComponentMenu("Game/Player/Player Stats Changed Handler")]
public class PlayerStatsChangedHandler : BaseHandler<Action<PlayerStatsParam>>
{
	public void OnPlayerStatsChanged(PlayerStatsParam param)
	{
		if (this.action != null)
		{
			this.action(param);
		}
	}
}
