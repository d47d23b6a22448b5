/*
 * Passes both GameMode values, nm first, to the registered action, if one is set.
 */
using System;

namespace Veltafen
{
	public class GameModeChangedHandler : BaseHandler<Action<GameMode, GameMode>>
	{
		public void OnGameModeChanged(GameMode nm, GameMode om)
		{
			if (action != null)
			{
				action(nm, om);
			}
		}
	}
}
