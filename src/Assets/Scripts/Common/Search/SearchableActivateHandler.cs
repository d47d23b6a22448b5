/*
 * Forwards an activated element id to the registered action, if one exists.
 */
using System;
using UnityEngine;

public class SearchableActivateHandler : BaseHandler<Action<string>> {   
    public void OnActivate (string elementId) {
        if (action != null) {
            action(elementId);
        }
    }
}
