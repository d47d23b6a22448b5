/*
 * Keeps this AudioSource at the music volume, read when enabled and then set by
 * MusicManager.SetVolume.
 */
using UnityEngine;

namespace Veltafen {
    public class MusicSource : MonoBehaviour {

        void OnEnable() {
            if(MusicManager.GetSingleton()) {
                this.GetComponent<AudioSource>().volume = MusicManager.GetSingleton().GetVolume();
            }
        }

        public void SetVolume(float v) {
            this.GetComponent<AudioSource>().volume = v;
        }
    }
}
