/*
 * Keeps a single show/hide buff panel alive across scene loads: the first instance persists and
 * later ones destroy themselves. Once the game is initialized, it wires the toggle button and
 * slides in, and isShown is updated only when a transition ends. After each scene load, it is
 * moved to (5000, 5000) in search locations and back to its shown or collapsed position elsewhere.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen {
	[RequireComponent(typeof(UIPanel))]
	public class ActiveBuffsPanel : MonoBehaviour {
		public enum Mode {
			Hidden,
			Visible,
		}

		[SerializeField]
		UIButton showHideButton;
		bool isShown = false;
		Mode currentMode = Mode.Visible;

		Vector3 SHOWN_POSITION = new Vector3(496, 651, -25);
		Vector3 NOT_SHOWN_POSITION = new Vector3(496, 820.8f, -25); 
		Vector3 HIDDEN_POSITION = new Vector3(5000, 5000, -25);

		/// <summary>
		/// Static, so it outlives the scene loads that recreate the object and records whether a
		/// persistent instance already exists.
		/// </summary>
		private static bool created = false;

		void Awake() {
			if (!created) {
				// this is the first instance - make it persist
				created = true;
				DontDestroyOnLoad(this.gameObject);
				StartCoroutine(cor_Init());
			} else {
				// this must be a duplicate from a scene reload - DESTROY!
				Destroy(this.gameObject);
			}
		}

		public IEnumerator cor_Init() {
			// Polls every 0.2 seconds; the button gets no handler until the game reports it is
			// initialized.
			while (!Singleton<GameController>.GetSingleton().GameInitialized) {
				yield return new WaitForSeconds(0.2f);
			}
			showHideButton.SetValueChangedDelegate(OnShowHideButton);
			Show();
		}

		void SetShownPosition() {
			// Used only outside Hidden mode; picks the expanded or collapsed position from
			// isShown.
			if (isShown) {
				transform.localPosition = SHOWN_POSITION;
			} else {
				transform.localPosition = NOT_SHOWN_POSITION;
			}
		}
		void SetModePosition() {
			if (currentMode == Mode.Hidden) {
				transform.localPosition = HIDDEN_POSITION;
			} else {
				SetShownPosition();
			}
		}
		void SetMode(Mode m) {
			currentMode = m;
			SetModePosition();
		}
		void OnShowHideButton(IUIObject btn) {
			// Ignored until the manual is completed and while a transition runs, so a second press
			// can't start a transition before the first has updated isShown.
			if (Game.GetManualManager().IsManualCompleted() && !this.Panel().IsTransitioning) {
				if (isShown) {
					Hide();
				} else {
					Show();
				}
			}
		}

		public void Show() {
			GetComponent<UIPanel>().AddTempTransitionDelegate(
				delegate(UIPanelBase p, EZTransition t) {
					isShown = true;
				}
			);
			GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}

		public void Hide() {
			GetComponent<UIPanel>().AddTempTransitionDelegate(
				delegate(UIPanelBase p, EZTransition t) {
					isShown = false;
				}
			);
			GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		}

		void OnLevelWasLoaded(int lvl) {
			// Skips scenes loaded before initialization or without a scene manager, leaving the
			// mode unchanged.
			if (Singleton<GameController>.GetSingleton(false).GameInitialized == false || Singleton<SceneManager>.GetSingleton(false) == null) {
				return;
			}
			var l = Res.GetLocationManager();
			var i = l.GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId());
			if (i == LocationType.search) {
				SetMode(Mode.Hidden);
			} else {
				SetMode(Mode.Visible);
			}
		}
	}
}
