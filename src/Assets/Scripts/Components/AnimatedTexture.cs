/*
 * Swaps the texture on this object's SpriteBase through a list of frames at a fixed rate, then
 * runs an optional callback.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Veltafen {
    public class AnimatedTexture : MonoBehaviour {

        IEnumerator CorAnimate(int framerate, Texture2D[] textures, System.Action completeAction) {
            // At framerate 10 the delay is 0.1 s; each wait comes before its frame, so 5 textures
            // finish after 0.5 s and the first shows only after one delay.
            float delay = 1.0f / framerate;

            for (int i = 0; i < textures.Length; i++) {
                yield return new WaitForSeconds(delay);
                GetComponent<SpriteBase>().SetTex(textures[i]);
            }

            // With an empty array the callback runs on the coroutine's first step.
            if (completeAction != null) {
                completeAction();
            }
        }

        public void Animate(int framerate, Texture2D[] textures, System.Action completeAction) {
            StartCoroutine(CorAnimate(framerate, textures, completeAction));
        }

        public void Init(Texture2D tex) {
            GetComponent<SpriteBase>().SetTex(tex);
        }
    }
}
