/*
 * Makes a material's _Color pulse back and forth between two colors with no end. It uses a legacy
 * Animation clip set to PingPong on layer 1, and it has no completion callback.
 */
using UnityEngine;
using Veltafen;

namespace Veltafen {
	[AddComponentMenu("Animations/Color Pulse Animation")]
	public class ColorPulseAnimation : MonoBehaviour {
		public void Animate (Color start, Color end, float time) {
			if(!GetComponent<Animation>()) {
				gameObject.AddComponent<Animation>();
			}

			// Calling Animate again replaces the running pulse clip.
			var oldClip = GetComponent<Animation>().GetClip("ColorPulseAnimation");	
			if(oldClip) {
				GetComponent<Animation>().RemoveClip(oldClip);
			}

			// EaseInOut slows the change near both colors. With PingPong wrap, the color swings
			// start → end → start once every 2 × time seconds.
			var rCurve = AnimationCurve.EaseInOut(0, start.r, time, end.r); 
			var gCurve = AnimationCurve.EaseInOut(0, start.g, time, end.g); 
			var bCurve = AnimationCurve.EaseInOut(0, start.b, time, end.b); 
			var aCurve = AnimationCurve.EaseInOut(0, start.a, time, end.a); 
			var clip = new AnimationClip();
			clip.legacy = true;
			clip.SetCurves(typeof(Material), new string[] {"_Color.r", 
				"_Color.g", "_Color.b", "_Color.a"}, 
				new AnimationCurve[]{rCurve, gCurve, bCurve, aCurve});
			clip.wrapMode = WrapMode.PingPong;
			GetComponent<Animation>().AddClip(clip, "ColorPulseAnimation"); 
			GetComponent<Animation>().wrapMode = WrapMode.PingPong;
			GetComponent<Animation>()["ColorPulseAnimation"].layer = 1;
			GetComponent<Animation>().Play("ColorPulseAnimation");
		}
	}
}
