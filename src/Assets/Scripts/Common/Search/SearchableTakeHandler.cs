/*
 * Forwards a taken element id to the registered action, if one exists.
 */
using UnityEngine;
using System;

public class SearchableTakeHandler : BaseHandler<Action<string>> {		
	public void OnTake (string elementId) {
		if (action != null) {
			action(elementId);
		}
	}
}
