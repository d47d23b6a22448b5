/*
 * Forwards an added element's id and count to the assigned action; calls with no action set do
 * nothing.
 */
using UnityEngine;
using System;

[AddComponentMenu("Game/Collection/Collection Element Added Handler")]
public class PlayerCollectionElementAddedHandler : BaseHandler<Action<string, int>> {
	public void OnPlayerCollectionElementAdded(string elementId, int count) {
		if (this.action != null) {
			this.action(elementId, count);
		}
	}
}
