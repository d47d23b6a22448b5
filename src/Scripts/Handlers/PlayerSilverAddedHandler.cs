/*
 * Passes a silver amount to the registered action when one is set.
 */
using System;


public class PlayerSilverAddedHandler : BaseHandler<Action<int>>
{
	public void OnPlayerSilverAdded(int c)
	{
		if (this.action != null)
		{
			this.action(c);
		}
	}
}
