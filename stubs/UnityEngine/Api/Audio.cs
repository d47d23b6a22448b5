// Stand-in for UnityEngine audio (Unity engine): AudioSource/AudioClip keep their state; nothing sounds.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public float time { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; time = 0; }
        public void Stop() { isPlaying = false; time = 0; }
        public void PlayOneShot(AudioClip clip) { }
    }
}
