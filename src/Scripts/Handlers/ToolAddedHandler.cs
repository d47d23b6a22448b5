/*
 * Passes a tool id and count to the registered action, if any.
 */
using System;


public class ToolAddedHandler : BaseHandler<Action<string, int>>
{
	public void OnToolAdded(string tid, int c)
	{
		if (this.action != null)
		{
			this.action(tid, c);
		}
	}
}
