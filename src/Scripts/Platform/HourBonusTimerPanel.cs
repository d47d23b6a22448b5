/*
 * Shows a countdown popup for the hourly bonus. Create instantiates the prefab and calls Init,
 * which wires the buttons, then Show, which registers the window and dims the background. Start
 * copies the remaining time and sub-second phase from HourBonusNotifier. Update then counts down,
 * refreshing the labels about once per second and hiding the panel when time runs out.
 */
using System;
using UnityEngine;

namespace Veltafen
{
	public class HourBonusTimerPanel : Singleton<HourBonusTimerPanel>, IPanel, IHudPanel<object>
	{
		public const string PANEL_NAME = "HOUR_BONUS_TIMER_PANEL";

		[SerializeField] private UIButton takeButton;
		[SerializeField] private UIButton closeButton;

		/// <summary>
		/// Background overlay that Show creates one unit behind the panel on z and that Hide's
		/// transition callback destroys.
		/// </summary>
		private DarkTextureManager dark = new DarkTextureManager();

		public SpriteText timerText1, timerText2;

		private float timerDuration = 15.2f;
		/// <summary>
		/// curTime holds the seconds left; innerTimer cycles from 0 to 1 and decides when the
		/// labels are refreshed. timerText1 receives the seconds and timerText2 the minutes.
		/// </summary>
		private float curTime, innerTimer;
		private TimeSpan ts;
		private int s, s1, s2;

		public void Init(object initData)
		{
			takeButton.SetValueChangedDelegate(OnTakeButton);
			takeButton.controlIsEnabled = false;

			closeButton.SetValueChangedDelegate(OnCloseButton);
		}

		public void Show(Action completeAction)
		{
			Game.GetWindowState().AddWindow(PANEL_NAME);	
			dark.Create(StandardPositions.GetCenterVectorOnZ(gameObject.transform.position.z + 1));
			this.Panel().AddTempTransitionDelegate(
				(UIPanelBase p, EZTransition t)=>
				{
					if (completeAction != null)
					{
						completeAction();
					}
				});
			if (SoundManager.GetSingleton(false))
			{
				SoundManager.GetSingleton(false).PlayPanelAppear();
			}

			this.Panel().BringInForward();


		}

		public void Hide(Action<object> completeAction)
		{
			this.Panel().AddTempTransitionDelegate(
				(UIPanelBase p, EZTransition t)=>
				{
					// Window removal, overlay destruction and object destruction all wait for the
					// dismiss transition to end, so the panel stays on screen while it animates
					// out.
					Game.GetWindowState().RemoveWindow(PANEL_NAME);
					dark.Destroy();
					if (completeAction != null)
					{
						completeAction(null);
					}
					Destroy(this.gameObject);
				});
			if (SoundManager.GetSingleton(false))
			{
				SoundManager.GetSingleton(false).PlayPanelDisappear();
			}
			this.Panel().DismissForward();
		}

		public static void Create()
		{
			GameObject panel = ObjectUtils.CreateGameObject(PrefabsHolder.GetHourBonusTimerPanelPrefab(), 0, 0, -35);
			panel.GetComponent<HourBonusTimerPanel>().Init(null);
			panel.GetComponent<HourBonusTimerPanel>().Show(null);
		
		}

		void Start()
		{
			// Start runs after Create's synchronous Init and Show calls, so the countdown resumes
			// from the notifier's values on the first frame.
			timerDuration = HourBonusNotifier.GetSingleton(false).remainingTime;
			curTime = timerDuration;
			innerTimer = HourBonusNotifier.GetSingleton(false).GetInnerTimer();
			ts = TimeSpan.FromSeconds(curTime);

			s1 = ts.Seconds;
			s2 = ts.Minutes;

			timerText1.Text = string.Format("{0:00}", s1);
			timerText2.Text = string.Format("{0:00}", s2);

	
		}

		void Update()
		{
			if (curTime < 0)
			{
				Hide(null);
				enabled = false;
			}

			// After each reset to 0 this window is short. At 60 fps (delta about 0.0167) it covers
			// roughly six frames in every second of countdown.
			if (innerTimer < 0.1f)
			{
					ts = TimeSpan.FromSeconds(curTime);
					s1 = ts.Seconds;
					s2 = ts.Minutes;

					timerText1.Text = string.Format("{0:00}", s1);
					timerText2.Text = string.Format("{0:00}", s2);
			}


			curTime -= Time.deltaTime;
			innerTimer += Time.deltaTime;
			if (innerTimer >= 1)
			{
				innerTimer = 0;
			}
		
		}

		void OnDestroy()
		{
			takeButton = null;
			closeButton = null;
			timerText1 = null;
			timerText2 = null;
			dark = null;

			PrefabsHolder.UnloadHourBonusTimerPanelPrefab();
		}


		private void OnCloseButton(IUIObject btn)
		{
			Hide(null);
		}

		private void OnTakeButton(IUIObject btn)
		{


		}
	}
}
