/*
 * Plays animations on the object's PackedSprite each frame whenever it is idle. The animation is
 * either a random one from the sprite's animations list or the next index in AnimSequence.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ItemAnim_Switch : MonoBehaviour {
	public bool RandomMode;
	/// <summary>
	/// These are the animation indices played in order when RandomMode is off.
	/// </summary>
	public List<int> AnimSequence;

	/// <summary>
	/// This is the position in AnimSequence of the next animation to play.
	/// </summary>
	private int i;

	public void Update (){
		if (RandomMode) {
			PlayRandom();		
		}else {
			PlaySequence();		
		}
	}

	private void PlaySequence(){		
		// If AnimSequence is empty, i < Count is false and nothing plays.
		if (gameObject.active && i < AnimSequence.Count && !gameObject.GetComponent<PackedSprite> ().IsAnimating ()) {
			GetComponent<PackedSprite> ().PlayAnim (AnimSequence [i]);
			i++;
			// The index wraps to 0, so the sequence repeats.
			if (i == AnimSequence.Count) {
				i = 0;
			}
		}
	}

	private void PlayRandom(){
		System.Random rand = new System.Random();

		if (gameObject.active && !gameObject.GetComponent<PackedSprite> ().IsAnimating () 
		    && GetComponent<PackedSprite> ().animations != null && 
		    GetComponent<PackedSprite> ().animations.Length > 0) {
			// Next's upper bound is exclusive, so the index falls within [0, Length).
			int anim_number = rand.Next(0, GetComponent<PackedSprite> ().animations.Length);
			GetComponent<PackedSprite> ().PlayAnim(anim_number);		
		}
	}
}
