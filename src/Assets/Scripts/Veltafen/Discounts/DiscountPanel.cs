/*
 * Shows a discount offer with an hours-and-minutes countdown to the end date reported by
 * DiscountController, and closes itself when the countdown runs out. Create instantiates the
 * prefab, Init wires both buttons and Show registers the window and plays the appear transition.
 * Get Now opens the bank before hiding, and Hide's transition callback unregisters the window,
 * removes the backdrop and destroys the object.
 */
using UnityEngine;
using System;

namespace Veltafen {
	public class DiscountPanel : Singleton<DiscountPanel>, IPanel, IHudPanel<object> {

		public const string PANEL_NAME = "DISCOUNT_PANEL";
		private const string DATE_KEY = "DISCOUNT_LAST_DATE";

		[SerializeField]
		UIButton closeButton;
		[SerializeField]
		UIButton getNowButton;

		[SerializeField] private SpriteText timerText_hours;
		[SerializeField] private SpriteText timerText_minutes;

		/// <summary>
		/// The starting value is replaced in Start by the real number of seconds until the discount
		/// ends.
		/// </summary>
		private float timerDuration = 15.2f;
		private float curTime;
		
		private TimeSpan ts;
		
		private int s = 0;
		private int s1 = 0;
		private int s2 = 0;
		/// <summary>
		/// Runs from 0 to 1 second and wraps, so the labels are refreshed only during about the
		/// first 0.1 s of each second.
		/// </summary>
		private float innerTimer;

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

			Hide (null);
		}

		public static void Create() {

			GameObject tmpObj = ObjectUtils.CreateGameObject(PrefabsHolder.GetDiscountPanelPrefab(), 0, 20f, -35f);
			tmpObj.GetComponent<DiscountPanel>().Init(null);

			tmpObj.GetComponent<DiscountPanel>().Show(null);
		}

		void Start(){
			

			// If the end date has already passed this is negative, and the first Update hides the
			// panel.
			timerDuration = (float)(DiscountController.GetSingleton(false).GetDiscountEndDate() - DateTime.Now).TotalSeconds;
			curTime = timerDuration;

			innerTimer = 0;
		}

		void Update () {

			// Disabling the component stops Update after this frame, so Hide is called once. The
			// rest of this frame still runs.
			if (curTime < 0) {
				Hide(null);
				enabled = false;
			}

			if (innerTimer < 0.1f) {		


				ts = TimeSpan.FromSeconds(curTime);
				
				// TotalHours is not capped at 24; for 5430 s the labels read 01 and 30.
				s1 = (int)ts.TotalHours;
				s2 = ts.Minutes;
				timerText_hours.Text = String.Format("{0:00}", s1);
				timerText_minutes.Text = String.Format("{0:00}", s2);
			}

			curTime -= Time.deltaTime;

			innerTimer += Time.deltaTime;
			if(innerTimer >= 1) {
				innerTimer = 0;
			}
		}
	}
}
