/*
 * Audio component base: subclasses define Play, and SetVolume sets the required AudioSource's
 * volume.
 */
using UnityEngine;

[AddComponentMenu("Game/Sound/Sound Source")]
[RequireComponent(typeof(AudioSource))]
public abstract class SoundSource : MonoBehaviour {

	public abstract void Play();

	public void SetVolume(float v) {
		GetComponent<AudioSource>().volume = v;
	}
}
