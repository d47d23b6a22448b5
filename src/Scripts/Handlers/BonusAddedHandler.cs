/*
 * Passes a bonus id and count to the registered action, if any.
 */
using System;

public class BonusAddedHandler : BaseHandler<Action<string, int>>
{
	public void OnBonusAdded(string bId, int c)
	{
		if (this.action != null)
		{
			this.action(bId, c);
		}
	}
}
