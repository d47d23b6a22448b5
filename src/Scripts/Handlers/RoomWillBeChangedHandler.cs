/*
 * Passes current and target room ints, in that order, to the registered action, if one is set.
 */
using System;
using UnityEngine;


[AddComponentMenu("Game/Handlers/Room Will Be Changed Handler")]
public class RoomWillBeChangedHandler : BaseHandler<Action<int, int>>
{
	public void OnRoomWillBeChanged(int current, int target)
	{
		if (this.action != null)
		{
			this.action(current, target);
		}
	}
}
