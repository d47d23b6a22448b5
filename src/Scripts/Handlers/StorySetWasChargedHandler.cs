/*
 * Passes a set id to the registered action, if one is set.
 */
using System;


public class StorySetWasChargedHandler : BaseHandler<Action<string>>
{
	public void OnStorySetWasCharged(string setId)
	{
		if (action != null)
		{
			action(setId);
		}
	}
}
