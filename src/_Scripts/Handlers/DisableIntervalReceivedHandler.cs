/*
 * Passes a float interval to the registered action, if one is set.
 */
using System;

public class DisableIntervalReceivedHandler : BaseHandler<Action<float>>
{
	public void OnDisableIntervalReceived(float interval)
	{
		if (action != null)
		{
			action(interval);
		}
	}
}
