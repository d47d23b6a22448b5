/*
 * Keeps one music player alive across scenes and picks a looping track from the location type of
 * the current scene. On the first Awake, and on any scene load that happens before the game
 * controller is initialized and a scene manager exists, a coroutine checks every 0.1 seconds until
 * both are ready and then calls ChangeMusic. A scene load that happens once they are ready
 * switches music straight away. SetVolume holds the single volume value and applies it to this
 * AudioSource and to every MusicSource it finds; Load, RestoreVolume and SaveAndResetVolume all go
 * through it. The volume is saved and loaded through SaveManager under a fixed key.
 */
using UnityEngine;
using System.Collections;
using Veltafen.DataResources;

namespace Veltafen {

	[AddComponentMenu("Game/Sound/Music Manager"), RequireComponent (typeof(AudioSource))]
	public class MusicManager : Singleton<MusicManager>, ISaveableObject, ISaveable<MusicManager.SaveData> {

		/// <summary>
		/// Saved form of the settings: only the volume is stored, and it defaults to 0.5.
		/// </summary>
		public class SaveData {
			public float musicVolume = 0.5f;
		}

		#region [SerializeField]
		[SerializeField]
		private AudioClip loaderClip = null;
		[SerializeField]
		private AudioClip hallwayClip = null;
		[SerializeField]
		private AudioClip searchClip = null;
		#endregion

		private AudioSource source = null;
		private int clipIndex = 0;

		/// <summary>
		/// Last value passed to SetVolume, which also copies it to each MusicSource it finds.
		/// </summary>
		private float volume = 0f;
		/// <summary>
		/// Set by SaveAndResetVolume and reapplied by RestoreVolume; it stays 0 if RestoreVolume
		/// runs before any save.
		/// </summary>
		private float savedVolume = 0f;

		//-------------------------------------------------------------
		private CurrentMusicType musicType = CurrentMusicType.none;
		//-------------------------------------------------------------
		public enum CurrentMusicType {
			/// <summary>
			/// none is the starting value, so the first ChangeMusic passes its check whatever the
			/// location type is.
			/// </summary>
			loader, hallway, search, none
		}

		//-------------------------------------------------------------
		public float GetVolume() { return this.volume; }

		//-------------------------------------------------------------
		public void SaveAndResetVolume() {
			Debug.Log("saved volume: " + GetVolume());
			this.savedVolume = GetVolume();
			SetVolume(0f);
			Debug.Log("Set volume to 0 in MusicManager.SaveAndResetVolume()");
		}

		//-------------------------------------------------------------
		public void RestoreVolume() {
			// Rewinds the clip, so after a mute and restore the music starts from its beginning
			// instead of from where it was when muted.
			GetSource().time = 0f;
			SetVolume(this.savedVolume);
			Debug.Log("Set volume to " + this.savedVolume + " in MusicManager.RestoreVolume()");
		}
		
		//-------------------------------------------------------------
		private static bool started = false;
		void Awake() {
			// The static flag lets the first instance survive scene loads; any later instance
			// destroys its own GameObject.
			if(!started) {
				started = true;
				DontDestroyOnLoad(base.gameObject);
				this.source = GetComponent<AudioSource>();
				StopAllCoroutines();
				StartCoroutine(CorChangeMusic());
			} else {
				Destroy(base.gameObject);
			}
		}

		//---------------------------------------------------------
		void OnLevelWasLoaded(int lvl) {
			// When the game is ready, the music switches at once; otherwise the polling restarts,
			// and StopAllCoroutines keeps more than one poller from running.
			if(GameController.GetSingleton().GameInitialized && SceneManager.GetSingleton() != null) {
				ChangeMusic();
			} else {
				StopAllCoroutines();
				StartCoroutine(CorChangeMusic());
			}
		}

		//---------------------------------------------------------
		private IEnumerator CorChangeMusic() {
			while(GameController.GetSingleton().GameInitialized == false || SceneManager.GetSingleton() == null) {
				yield return new WaitForSeconds(0.1f);
			}
			ChangeMusic();
		}

		//---------------------------------------------------------
		private void ChangeMusic() {
			LocationType lt = Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId());
			
		
			// The source restarts only when the track would change. Root shares the hallway track,
			// so going from hallway to root leaves the clip playing without interruption. For a
			// location type outside these four, nothing happens once music has started; before
			// that, the source is stopped and nothing new plays.
			if(this.musicType == CurrentMusicType.none
            || (lt == LocationType.hallway && this.musicType != CurrentMusicType.hallway)
            || (lt == LocationType.loader && this.musicType != CurrentMusicType.loader)
            || (lt == LocationType.root && this.musicType != CurrentMusicType.hallway)
            || (lt == LocationType.search && this.musicType != CurrentMusicType.search)) {
				GetSource().Stop();
				switch(lt) {
				case LocationType.loader:
				{
					this.musicType = CurrentMusicType.loader;
					GetSource().clip = this.loaderClip;
					GetSource().loop = true;
					GetSource().Play();
				} break;
				case LocationType.hallway:
				case LocationType.root:
				{
					this.musicType = CurrentMusicType.hallway;
					GetSource().clip = this.hallwayClip;
					GetSource().loop = true;
					GetSource().Play();
				} break;
				case LocationType.search:
				{
					this.musicType = CurrentMusicType.search;
					GetSource().clip = this.searchClip;
					GetSource().loop = true;
					GetSource().Play();
				} break;
				default: break;}
			}
		}
		
		//---------------------------------------------------------
		private AudioSource GetSource() {
			// Unity's null check is also true for a destroyed component, so in either case the
			// AudioSource is fetched again.
			if(!this.source) {
				this.source = GetComponent<AudioSource>();
			}
			return this.source;
		}
		
		//---------------------------------------------------------
		public void SetVolume(float v) {
			this.volume = v;
			if(!source) {
				this.source = GetComponent<AudioSource>();
			}
			this.source.volume = v;
			// Only MusicSource objects found now are updated; one enabled later reads the volume
			// itself in OnEnable.
			MusicSource[] ms = Veltafen.SceneUtils.FindObjectsOfType<MusicSource>();
			foreach(MusicSource m in ms) {
				m.SetVolume(this.volume);
			}
		}
		//-----------------------------------------------------
		public SaveData GetSaveable() {
			return new SaveData() { musicVolume = this.volume };
		}
		
		//-----------------------------------------------------
		public void Save() {
			SaveManager.Save(this);
		}
		
		//-----------------------------------------------------
		public void Load() {
			// With no stored data, the default of 0.5 is applied, which matches the SaveData
			// default.
			SaveData sd = SaveManager.Load<SaveData>(this) as SaveData;
			if(sd != null) {
				SetVolume(sd.musicVolume);
			} else {
				SetVolume(0.5f);
			}
		}
		
		//-----------------------------------------------------
		public string GetSaveKey() {
			// Fixed key, distinct from the sound manager's key.
			return "MUSIC_MANAGER";
		}
	}
}
