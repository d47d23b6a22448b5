/*
 * Makes a button bob up and down forever around its current local position. It uses a looping
 * legacy Animation clip on layer 2.
 */
using UnityEngine;
using Veltafen;

namespace Veltafen {
	public class QuestListButtonTranslateAnimation : MonoBehaviour  {
		public void Animate () {
			if(!GetComponent<Animation>()) {
				gameObject.AddComponent<Animation>();
			}

			var oldClip = GetComponent<Animation>().GetClip("QuestListButtonTranslateAnimation");	
			if(oldClip) {
				GetComponent<Animation>().RemoveClip(oldClip);
			}

			// The keyframes are built from localPosition at the moment of the call. Calling this
			// while the bob is running bakes the offset into the new centre.
			var xFrames = new Keyframe[]{ new Keyframe(0,transform.localPosition.x), new Keyframe(0.3f, transform.localPosition.x), new Keyframe(0.6f, transform.localPosition.x), new Keyframe(0.9f, transform.localPosition.x)};
			// Y rises 12 units at 0.3 s, drops to 12 below at 0.6 s and returns at 0.9 s. X and Z
			// stay flat.
			var yFrames = new Keyframe[]{ new Keyframe(0,transform.localPosition.y), new Keyframe(0.3f, transform.localPosition.y + 12), new Keyframe(0.6f, transform.localPosition.y - 12), new Keyframe(0.9f, transform.localPosition.y)};
			var zFrames = new Keyframe[]{ new Keyframe(0,transform.localPosition.z), new Keyframe(0.3f, transform.localPosition.z), new Keyframe(0.6f, transform.localPosition.z), new Keyframe(0.9f, transform.localPosition.z)};

			var clip = new AnimationClip();
			clip.legacy = true;
			clip.SetCurves(typeof(Transform), new string[]{"localPosition.x", "localPosition.y", "localPosition.z"}, 
				new AnimationCurve[]{new AnimationCurve(xFrames), new AnimationCurve(yFrames), new AnimationCurve(zFrames)});
			clip.wrapMode = WrapMode.Loop;
			GetComponent<Animation>().AddClip(clip, "QuestListButtonTranslateAnimation");
			// Layer 2 keeps this clip apart from lower-layer clips on the same component, such as
			// the layer-1 color pulse.
			GetComponent<Animation>()["QuestListButtonTranslateAnimation"].layer = 2;
			GetComponent<Animation>().Play("QuestListButtonTranslateAnimation");
		}
	}
}
