/*
 * Shows a first-purchase bonus offer with an hours-and-minutes countdown through the rest of a
 * 48-hour window starting at the date from FirstPurchaseBonusController. Create instantiates the
 * prefab, Init wires both buttons and Show registers the window and plays the appear transition.
 * Update refreshes the labels and hides the panel when time runs out. Hide's transition callback
 * unregisters the window, removes the backdrop and destroys the object, and OnDestroy unloads the
 * prefab.
 */
using UnityEngine;
using System;

namespace Veltafen {
	public class FirstPurchaseBonusPanel : Singleton<FirstPurchaseBonusPanel>, IPanel, IHudPanel<object> {

		public const string PANEL_NAME = "FIRST_PURHASE_BONUS_PANEL";
		
		[SerializeField]
		UIButton closeButton;
		[SerializeField]
		UIButton getNowButton;
		
		private float timerDuration = 15.2f;
		private float curTime;
		
		private TimeSpan ts;
		
		private int s = 0;
		private int s1 = 0;
		private int s2 = 0;
		/// <summary>
		/// Wraps at 1 second; the labels are redrawn only while it is below 0.1, which is about
		/// once per second.
		/// </summary>
		private float innerTimer;

		public SpriteText timerText_hours;
		public SpriteText timerText_minutes;
		
		DarkTextureManager dark = new DarkTextureManager();
		
		public void Init(object initData) {
			
			closeButton.SetValueChangedDelegate(OnClose);
			getNowButton.SetValueChangedDelegate(OnGetNow);
		}
		
		public void Show(System.Action completeAction) {
			
			Game.GetWindowState().AddWindow(PANEL_NAME);
			
			dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));
			
			GetComponent<UIPanel> ().AddTempTransitionDelegate (delegate(UIPanelBase p, EZTransition t) {
				if (completeAction != null) {
					completeAction ();
				}
			});
			
			if (SoundManager.GetSingleton (false)) {
				SoundManager.GetSingleton(false).PlayPanelAppear();
			}
			
			GetComponent<UIPanel>().BringInForward();
		}
		
		public void Hide(System.Action<object> completeAction) {
			GetComponent<UIPanel> ().AddTempTransitionDelegate (delegate(UIPanelBase p, EZTransition t) {
				Game.GetWindowState().RemoveWindow(PANEL_NAME);
				
				dark.Destroy();
				
				if (completeAction != null) {
					completeAction(null);
				}
				
				Destroy(gameObject);
			});
			
			if (SoundManager.GetSingleton (false)) {
				SoundManager.GetSingleton(false).PlayPanelDisappear();
			}
			
			GetComponent<UIPanel>().DismissForward();
		}
		
		void OnClose(IUIObject btn) {
			
			Hide(null);
		}
		
		void OnGetNow(IUIObject btn) {

			Bank.ShowBank ();
				
			Hide(null);
		}

		public static void Create() {
			GameObject tmpObj = ObjectUtils.CreateGameObject(PrefabsHolder.GetFirstPurchaseBonusPanelPrefab(), 0, 20f, -35f);
			tmpObj.GetComponent<FirstPurchaseBonusPanel>().Init(null);
			
			tmpObj.GetComponent<FirstPurchaseBonusPanel>().Show(null);
		
		}
		
		void Start(){
			// 172800 seconds is 48 hours; if the bonus started 10 hours ago, 172800 - 36000 =
			// 136800 s remain, shown as 38 h 00 min.
			timerDuration = 172800f - (float)(System.DateTime.Now - FirstPurchaseBonusController.GetSingleton(false).GetStartOfBonusDate()).TotalSeconds;
			curTime = timerDuration;
			innerTimer = 0;
		}
		
		void Update () {
			
			if (innerTimer < 0.1f) {		
				
				ts = TimeSpan.FromSeconds(curTime);
				
				// TotalHours can be above 24, so the hours label can show up to 48.
				s1 = (int)ts.TotalHours;
				s2 = ts.Minutes;
				timerText_hours.Text = String.Format("{0:00}", s1);
				timerText_minutes.Text = String.Format("{0:00}", s2);
			}
			
			curTime -= Time.deltaTime;
			
			// The check comes after the decrement, so expiry is seen in the same frame the time
			// runs out. The labels are blanked, then Hide runs, and disabling the component keeps
			// Hide from being called again.
			if (curTime < 0) {

				timerText_hours.Text = string.Empty;
				timerText_minutes.Text = string.Empty;
				Hide(null);
				enabled = false;
			}
			
			innerTimer += Time.deltaTime;
			if(innerTimer >= 1) {
				innerTimer = 0;
			}

		}

		void OnDestroy () {
			closeButton = null;

			// Releases the shared prefab once this instance is destroyed.
			PrefabsHolder.UnloadFirstPurchaseBonusPanelPrefab ();
		}
	}
}
