/*
 * Shows a bank bonus offer with a live countdown to the bonus end date, plus buttons to dismiss it
 * or open the bank. Create instantiates the prefab, then Init wires the buttons before Show
 * registers the window, adds a dark backdrop and brings the panel in. Hide plays the dismiss
 * transition, and its end handler removes the window entry, the backdrop and the GameObject. Start
 * reads the end date and an initial phase from two singletons. Update then redraws hours, minutes
 * and seconds about once a second, and hides the panel once less than one second remains.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

namespace Veltafen {
	public class BankBonusPanel : Singleton<BankBonusPanel>, IPanel, IHudPanel<object> {
		private const string DATE_KEY = "BANK_BONUS_LAST_DATE";
		public const string PANEL_NAME = "BANK_BONUS_PANEL";
		[SerializeField] private UIButton closeButton;
		[SerializeField] private UIButton getNowButton;

		private DarkTextureManager dark = new DarkTextureManager ();

		public void Init(object initData) {
			closeButton.SetValueChangedDelegate(OnClose);
			getNowButton.SetValueChangedDelegate(OnGetNow);
		}

		public void Show(Action completeAction) {
			Game.GetWindowState().AddWindow(PANEL_NAME);
			// The dark backdrop sits one unit further along z than the panel.
			dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1f));
			this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
				if (completeAction != null) {
					completeAction();
				}
			});
			if(Singleton<SoundManager>.GetSingleton(false))
			{
				Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
			}
			this.Panel().BringInForward();

		}

		public void Hide(Action<object> completeAction) {
			// Cleanup and Destroy wait until the dismiss transition finishes, so the panel is
			// still visible while it animates out.
			this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
				Game.GetWindowState().RemoveWindow(PANEL_NAME);
				dark.Destroy();
				if(completeAction != null) {
					completeAction(null);
				}
				Destroy(gameObject);
			});
			if(Singleton<SoundManager>.GetSingleton(false))
			{
				Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
			}
			this.Panel().DismissForward();
		}
		
		private void OnClose(IUIObject btn) {
			Hide (null);
		}

		private void OnGetNow(IUIObject btn) {
			Bank.ShowBank();
			Hide(null);
		}
		
		public static void Create() {
			GameObject prefab = PrefabsHolder.GetBankBonusPanelPrefab();
			GameObject instance = ObjectUtils.CreateGameObject(prefab, 0f, 20f, -35f);
			instance.GetComponent<BankBonusPanel>().Init(null);
			instance.GetComponent<BankBonusPanel>().Show(null);
		}
		float timerDuration = 15.2f;
		float curTime = 0.0f;
		TimeSpan ts;
		int s;
		int s1;
		int s2;
		int s3;
		float innerTimer;
		public SpriteText timerText_hours;
		public SpriteText timerText_minutes;
		public SpriteText timerText_seconds;
		
		void Start()
		{
			timerDuration = (float) (Singleton<BankBonusController>.GetSingleton(false).GetBankBonusEndDate() - DateTime.Now).TotalSeconds;
			curTime = timerDuration;
			// The starting phase of the one-second refresh cycle comes from the notifier.
			innerTimer = Singleton<BankBonusNotifier>.GetSingleton(false).GetInnerTimer();
		}
		
		void Update()
		{
			// Disabling the component stops Update, so Hide is requested only once.
			if(timerDuration < 1) { enabled = false; Hide(null); return; }
			// Text refreshes only on frames where innerTimer is still under 0.1, just after it
			// wraps to zero. At 60 fps that is about six frames per second.
			if(innerTimer < 0.1f)
			{
				ts = Singleton<BankBonusController>.GetSingleton(false).GetBankBonusEndDate() - DateTime.Now;
				// Hours come from the truncated TotalHours, so they can pass 24. For example, 1
				// day 2 h 5 min shows as 26:05.
				s1 = (int) ts.TotalHours;
				s2 = ts.Minutes;
				s3 = ts.Seconds;
				timerDuration = (float) ts.TotalSeconds;
				timerText_hours.Text = string.Format("{0:00}", s1);
				timerText_minutes.Text = string.Format("{0:00}", s2);
				timerText_seconds.Text = string.Format("{0:00}", s3);
			}
			
			innerTimer += Time.deltaTime;
			// Wrapping at one second restarts the refresh window.
			if(innerTimer >= 1)
			{
				innerTimer = 0;
			}
		}

	}
}
