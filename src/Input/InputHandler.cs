/*
 * Passes each tap position to the registered callback and ignores taps when none is set.
 */
using System;
using UnityEngine;

[AddComponentMenu("Input/Input Handler")]
public class InputHandler : BaseHandler<Action<Vector2>> {
	public void OnTap(Vector2 position) {
		if (action != null)
			action(position);

	}
}
