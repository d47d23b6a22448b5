/*
 * Passes a gold amount to the registered action when one is set.
 */
using System;


public class PlayerGoldAddedHandler : BaseHandler<Action<int>>
{
	public void OnPlayerGoldAdded(int c)
	{
		if (this.action != null)
		{
			this.action(c);
		}
	}
}
