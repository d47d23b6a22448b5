/*
 * Gives this object's AudioSource the sound manager's current volume once, when the component
 * starts.
 */
using UnityEngine;

namespace Veltafen {
    public class SoundObject : SoundSource {

        void Start() {
            this.GetComponent<AudioSource>().volume = SoundManager.GetSingleton().GetVolume();
        }

        void Update() {
        }

        public override void Play() {              
        }
    }
}
