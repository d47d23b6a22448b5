/*
 * Plays the sound manager's heartbeat clip on this object's own AudioSource as a continuous loop,
 * starting as soon as the component starts.
 */
using UnityEngine;

namespace Veltafen {
    [AddComponentMenu("Game/Sound/Heart Sound Source"), RequireComponent(typeof(AudioSource))]
    public class HeartSoundSource : SoundSource {

        void Start() {
            Play();
        }

        public override void Play() {
            AudioSource a = GetComponent<AudioSource>();
            a.loop = true;
            a.clip = SoundManager.GetSingleton().HeartBeat;
            a.Play();
        }
    }
}
