/*
 * Moves an object back and forth between two local positions without end, using a legacy Animation
 * clip. The clip is set to loop and rebuilt under a fixed name on each call.
 */
using UnityEngine;
using Veltafen;

namespace Veltafen {
	public class LoopTranslate : MonoBehaviour {
		
		public void Animate (Vector3 start, Vector3 end, float period) { 
			if(!GetComponent<Animation>()) {
				gameObject.AddComponent<Animation>();
			}
			// This replaces the loop from any earlier call.
			var oldClip = GetComponent<Animation>().GetClip("LoopTranslate");
			if (oldClip) {
				GetComponent<Animation>().RemoveClip(oldClip);
			}
			// Each axis reaches the end value at half the period and returns to the start at the
			// full period. For example, with a period of 2, the object is at end at 1 s and back
			// at start at 2 s.
			var xFrames = new Keyframe[]{ new Keyframe(0,start.x), new Keyframe(period*0.5f, end.x), new Keyframe(period, start.x)};
			var yFrames = new Keyframe[]{ new Keyframe(0,start.y), new Keyframe(period*0.5f, end.y), new Keyframe(period, start.y)};
			var zFrames = new Keyframe[]{ new Keyframe(0,start.z), new Keyframe(period*0.5f, end.z), new Keyframe(period, start.z)};
			var xCurve = new AnimationCurve(xFrames);
			var yCurve = new AnimationCurve(yFrames);
			var zCurve = new AnimationCurve(zFrames);
			var clip = new AnimationClip();
			clip.legacy = true;
			clip.SetCurves(typeof(Transform), new string[]{"localPosition.x", 
				"localPosition.y", "localPosition.z"}, 
				new AnimationCurve[]{xCurve, yCurve, zCurve});
			GetComponent<Animation>().AddClip(clip, "LoopTranslate");
			// The wrap mode is set on the Animation component, so it also applies to other clips
			// added to it later without their own wrap mode.
			GetComponent<Animation>().wrapMode = WrapMode.Loop;
			GetComponent<Animation>().Play ("LoopTranslate");
		}
	}
}
