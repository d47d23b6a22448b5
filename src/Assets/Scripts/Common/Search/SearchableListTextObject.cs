/*
 * Flips one text object between a back state, rotated 180 degrees about X and fully transparent,
 * and a front state, upright and opaque, over one second. Forward and Back each snap the object to
 * their start state, add the rotation and color animators if they are missing, and then run both
 * animations together. Only the rotation animation receives the completion action.
 */
using UnityEngine;
using System;

/// <summary>
/// One object inside list which has two state Front and Back
/// </summary>
[RequireComponent(typeof(SpriteText))]
public class SearchableListTextObject : MonoBehaviour, IBistateable {
	
	private Quaternion BACK_ROTATION;
	private Quaternion FRONT_ROTATION;
	private Color BACK_COLOR;
	private Color FRONT_COLOR;
	private float ANIMATION_TIME = 1f;
	
	/// <summary>
	/// Reads the material's current color on enable, keeping its RGB and varying only alpha, 0 for
	/// back and 1 for front.
	/// </summary>
	void OnEnable () {
		BACK_ROTATION = Quaternion.Euler(180f, 0f, 0f);
		FRONT_ROTATION = Quaternion.identity;	
		Color color = GetComponent<Renderer>().material.GetColor("_Color");
		BACK_COLOR = new Color(color.r, color.g, color.b, 0f);
		FRONT_COLOR = new Color(color.r, color.g, color.b, 1f);
	}

	private void AddComponents() {
		if (!GetComponent<RotationAnimatable>()) {
			gameObject.AddComponent<RotationAnimatable>();
		}
		if (!GetComponent<ColorAnimatable>()) {
			gameObject.AddComponent<ColorAnimatable>();
		}		
	}

	public void Forward (Action completeAction = null) {
		AddComponents();
		// Snapping to the back state first means a call made mid-animation restarts the flip from
		// the back.
		transform.localRotation = BACK_ROTATION;			
		GetComponent<Renderer>().material.SetColor("_Color", BACK_COLOR);
		GetComponent<RotationAnimatable>().Animate(BACK_ROTATION, FRONT_ROTATION, ANIMATION_TIME, completeAction);
		GetComponent<ColorAnimatable>().Animate(BACK_COLOR, FRONT_COLOR, ANIMATION_TIME);
	}
	
	public void Back (Action completeAction = null) {
		AddComponents();
		transform.localRotation = FRONT_ROTATION;
		GetComponent<Renderer>().material.SetColor("_Color", FRONT_COLOR);
		GetComponent<RotationAnimatable>().Animate(FRONT_ROTATION, BACK_ROTATION, ANIMATION_TIME, completeAction);
		GetComponent<ColorAnimatable>().Animate(FRONT_COLOR, BACK_COLOR, ANIMATION_TIME);
	}
}
