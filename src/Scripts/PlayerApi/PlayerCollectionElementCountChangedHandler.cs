/*
 * Forwards a collection element's id and new count to the assigned action, doing nothing when no
 * action is set.
 */
using UnityEngine;
using System;

namespace Veltafen {
[AddComponentMenu("Game/Collection/Player Collection Element Count Changed Handler")]
public class PlayerCollectionElementCountChangedHandler : BaseHandler<Action<string, int>> {
		public void OnPlayerCollectionElementChangedCount(string id, int count) {
			if (this.action != null) {
				this.action(id, count);
			}
		}
	}
}
