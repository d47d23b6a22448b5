/*
 * Forwards a collection id and its count to the assigned action; calls with no action set do
 * nothing.
 */
using UnityEngine;
using System;

[AddComponentMenu("Game/Collection/Collection Count Changed Handler")]
public class PlayerCollectionChangedHandler : BaseHandler<Action<string, int>> {
	public void OnCollectionCountChangedHandler(string id, int count) {
		if (this.action != null) {
			this.action(id, count);
		}
	}
}
