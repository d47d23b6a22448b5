/*
 * Passes a food id and count to the registered action, if any.
 */
using System;


public class FoodAddedHandler : BaseHandler<Action<string, int>>
{
	public void OnFoodAdded(string fId, int c)
	{
		if (this.action != null)
		{
			this.action(fId, c);
		}
	}
}
