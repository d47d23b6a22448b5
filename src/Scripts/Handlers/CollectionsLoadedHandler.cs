/*
 * Calls the registered parameterless action if one is set; otherwise does nothing.
 */
using System;


public class CollectionsLoadedHandler : BaseHandler<Action>
{
	public void OnCollectionsLoaded()
	{
		if (action != null)
		{
			action();
		}
	}
}
