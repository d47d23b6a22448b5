/*
 * Plays the game's one-shot effects through a single AudioSource that persists across scenes, and
 * owns the effects volume. As in the music manager, a static flag keeps the first instance across
 * scene loads and destroys any later copy. Each Play method fires its clip with PlayOneShot, so
 * effects can overlap on the shared source and all follow its volume. SetVolume stores the value,
 * applies it to this source and forwards it to every SoundSource it finds. Components such as
 * HeartSoundSource play the exposed clips on their own sources. The volume is saved and loaded
 * through SaveManager under its own key.
 */
using UnityEngine;

namespace Veltafen {
    public class SoundManager : Singleton<SoundManager>, ISaveableObject, ISaveable<SoundManager.SaveData> {

		/// <summary>
		/// Saved form of the settings; only the effects volume is stored, and it defaults to 0.5.
		/// </summary>
		public class SaveData {
			public float soundVolume = 0.5f;
		}

		#region [SerializeField]
		[SerializeField]
        private AudioClip cBankAppear = null;
        [SerializeField]
        private AudioClip cBankDisappear = null;
        [SerializeField]
        private AudioClip cDoorOpen = null;
        [SerializeField]
        private AudioClip cHeartBeat = null;
        [SerializeField]
        private AudioClip cLevelUp = null;
        [SerializeField]
        private AudioClip cObjectHit = null;
        [SerializeField]
        private AudioClip cObjectMiss = null;
        [SerializeField]
        private AudioClip cPanelAppear = null;
        [SerializeField]
        private AudioClip cPanelDisappear = null;
        [SerializeField]
        private AudioClip cQuestFinish = null; 
        [SerializeField]
        private AudioClip cWindowAppear = null;
        [SerializeField]
        private AudioClip cWindowDisappear = null;
        #endregion

        /// <summary>
        /// Last value given to SetVolume; it reads 0 until SetVolume or Load has run.
        /// </summary>
        private float volume = 0f;
        private AudioSource source = null;

        //---------------------------------------
        private static bool started = false;
        void Awake() {
            // The first instance marks itself as started and persists across scenes; any copy
            // created afterwards removes its own GameObject.
            if(!started) {
                started = true;
                DontDestroyOnLoad(base.gameObject);
                this.source = this.GetComponent<AudioSource>();
            } else {
                Destroy(base.gameObject);
            }
        }

        //---------------------------------------
        public AudioClip HeartBeat { get { return this.cHeartBeat; } }
        /// <summary>
        /// Exposes the door clip so it can be played on another AudioSource, as HeartBeat above is
        /// played by HeartSoundSource.
        /// </summary>
        public AudioClip DoorOpen { get { return this.cDoorOpen; } }

        //---------------------------------------
        public float GetVolume() {
            return this.volume;
        }

        //---------------------------------------
        public void SetVolume(float v) {
            this.volume = v;
            if(!source) {
                this.source = this.GetComponent<AudioSource>();
            }
            this.source.volume = v;

            // Each SoundSource found now gets the new value; a SoundObject created later reads the
            // volume once in its Start.
            SoundSource[] ss = Veltafen.SceneUtils.FindObjectsOfType<SoundSource>();
            foreach(SoundSource s in ss) {
                s.SetVolume(v);
            }
        }

        //---------------------------------------
        public void PlayBankAppear() {
            // PlayOneShot lets this clip overlap whatever is already playing, and its loudness is
            // scaled by the source volume set in SetVolume.
            this.GetSource().PlayOneShot(this.cBankAppear);
        }
        
        //---------------------------------------
        public void PlayBankDisappear() {
            this.GetSource().PlayOneShot(this.cBankDisappear);
        }

        //---------------------------------------
        public void PlayDoorOpen() {
            this.GetSource().PlayOneShot(this.cDoorOpen);
        }

        //---------------------------------------
        public void PlayLevelUp() {
            this.GetSource().PlayOneShot(this.cLevelUp);
        }

        //---------------------------------------
        public void PlayObjectHit() {
            // Hit and miss sounds share one source, so when they come in quick succession both
            // clips layer instead of one cutting the other off.
            this.GetSource().PlayOneShot(this.cObjectHit);
        }
        
        //---------------------------------------
        public void PlayObjectMiss() {
            this.GetSource().PlayOneShot(this.cObjectMiss);
        }
        
        //---------------------------------------
        public void PlayPanelAppear() {
            this.GetSource().PlayOneShot(this.cPanelAppear);
        }

        //---------------------------------------
        public void PlayPanelDisappear() {
            this.GetSource().PlayOneShot(this.cPanelDisappear);
        }

        //---------------------------------------
        public void PlayWindowAppear() {
            this.GetSource().PlayOneShot(this.cWindowAppear);
        }

        //---------------------------------------
        public void PlayWindowDisappear() {
            this.GetSource().PlayOneShot(this.cWindowDisappear);
        }

        //---------------------------------------
        public void PlayQuestFinish() {
            this.GetSource().PlayOneShot(this.cQuestFinish);
        }

        //---------------------------------------
        public void Stop() {
            // Stops the shared source only while it reports that it is playing.
            if(source.isPlaying) {
                GetSource().Stop();
            }
        }

        //---------------------------------------
        private AudioSource GetSource() {
            // Fetches the AudioSource again if the stored reference is null or the component has
            // been destroyed.
            if(!this.source) {
                this.source = this.GetComponent<AudioSource>();
            }
            return this.source;
        }
        //-----------------------------------------------------
		public SaveData GetSaveable() {
			return new SaveData() { soundVolume = this.volume };
		}

		//-----------------------------------------------------
		public void Save() {
			SaveManager.Save(this);
		}

		//-----------------------------------------------------
		public void Load() {
			// With no stored data, the default of 0.5 is applied, the same as the SaveData
			// default.
			SaveData sd = SaveManager.Load<SaveData>(this) as SaveData;
			if (sd != null) {
				SetVolume(sd.soundVolume);
			} else {
				SetVolume(0.5f);
			}
		}

		//-----------------------------------------------------
		public string GetSaveKey() {
			// Fixed key, distinct from the music manager's key.
			return "SOUND_MANAGER";
		}
    }
}
