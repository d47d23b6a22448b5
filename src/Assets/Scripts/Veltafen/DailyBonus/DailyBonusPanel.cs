/*
 * Shows the daily-bonus popup for a given 1-based day number and pays that day's reward when the
 * player closes it. Create instantiates the prefab, then Init fills each day view and places the
 * current-day marker, then Show registers the window and plays the appear transition. Either close
 * button runs OnClose once; it grants the reward and calls Hide, whose transition callback
 * unregisters the window, removes the dark backdrop and destroys the object.
 */
using UnityEngine;

namespace Veltafen {
	[AddComponentMenu("Game/DailyBonus/Panel")]
	[RequireComponent(typeof(UIPanel))]
	public class DailyBonusPanel: Singleton<DailyBonusPanel>, IPanel, IHudPanel<object> {

		public const string PANEL_NAME = "DAILY_BONUS_PANEL";

		public DailyBonusView[] views;
		public UIButton closeButton;
		public UIButton closeSmallButton;
		public GameObject plancCurrentDay;

		/// <summary>
		/// 1-based day passed to Init; it indexes views as currentDayNumber-1 and selects the
		/// reward paid in OnClose.
		/// </summary>
		private int currentDayNumber;
		/// <summary>
		/// Set on the first close so the reward is granted only once, even if both close buttons
		/// fire or one is pressed twice.
		/// </summary>
		private bool closed;
		private DarkTextureManager dark = new DarkTextureManager();

		public void Init(object initData) {
			// initData must be a boxed int, or the unboxing cast throws.
			currentDayNumber = (int)initData;


			// A day of 0 or above views.Length throws here. Only x moves: the marker sits 10 units
			// right of the current day's view.
			plancCurrentDay.transform.localPosition = new Vector3(views[currentDayNumber-1].transform.localPosition.x + 10f,
			                                                      plancCurrentDay.transform.localPosition.y,
			                                                      plancCurrentDay.transform.localPosition.z);

			foreach (DailyBonusView childBtn in views) {
				childBtn.Init(new DailyBonusView.Data() {
					BonusData = Veltafen.DataResources.Res.GetDailyBonusManager().GetDailyBonusData(childBtn.GetDay()),
					Received = childBtn.GetDay() <= currentDayNumber ? true : false
				});	
			}


			closeButton.SetValueChangedDelegate(OnClose);
			closeSmallButton.SetValueChangedDelegate(OnClose);
		}

		public void Show(System.Action completeAction) {
			Game.GetWindowState().AddWindow(PANEL_NAME);

			dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));

			// Registered before BringInForward starts the transition, so the callback runs when
			// the appear animation ends.
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
				if (completeAction != null) {
					completeAction();
				}
			});

			if (SoundManager.GetSingleton(false)) {
				SoundManager.GetSingleton(false).PlayPanelAppear();
			}

			GetComponent<UIPanel>().BringInForward();

		}
		
		public void Hide(System.Action<object> completeAction) {
			// Cleanup waits for the dismiss transition to finish, so the panel animates out before
			// its object is destroyed.
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
				Game.GetWindowState().RemoveWindow(PANEL_NAME);

				dark.Destroy();
				if (completeAction != null) {
					completeAction(null);
				}

				Destroy(gameObject);
			});

			if (SoundManager.GetSingleton(false)) {
				SoundManager.GetSingleton(false).PlayPanelDisappear();
			}

			GetComponent<UIPanel>().DismissForward();
		}

		void OnClose(IUIObject btn) {
			if (closed) {
				return;
			}
			closed = true;

			DataResources.DailyBonusData tmpItem = Veltafen.DataResources.Res.GetDailyBonusManager().GetDailyBonusData(currentDayNumber);

			// Money types other than silver and gold add no currency.
			if (tmpItem.GetMoneyType() == DataResources.MoneyType.silver){
				Game.GetPlayerStats().AddSilver(tmpItem.GetCount(), false);
			} else if (tmpItem.GetMoneyType() == DataResources.MoneyType.gold){
				Game.GetPlayerStats().AddGold(tmpItem.GetCount(), false);
			}

			Debug.Log(" Daily bones day: " + tmpItem.GetDay().ToString());
			if(tmpItem.GetDay() == 3){
				Game.GetInventoryManager().GetToolManager().AddItem("T001", 1);
			}
			if(tmpItem.GetDay() == 5){
				Game.GetInventoryManager().GetToolManager().AddItem("T002", 1);
			}

			// Counts each claimed daily bonus, once per panel because of the closed guard.
			Game.GetGameCountersManager().IncreaseCounter("AC_EVERY_DAY_BONUS_COUNTER", 1);

			Hide(null);
		}

		public static void Create(int day) {
			GameObject tmpObj = ObjectUtils.CreateGameObject(PrefabsHolder.GetDailyBonusPanelPrefab(), 0, 120f, -70f);
			tmpObj.GetComponent<DailyBonusPanel>().Init(day);

			tmpObj.GetComponent<DailyBonusPanel>().Show(null);
		}
		
		void OnDisable () {
			// Drops the registration if the object is disabled before the Hide callback has
			// removed it, so no name is left behind.
			if (Game.GetWindowState().ExistWindow(PANEL_NAME)) {
				Game.GetWindowState().RemoveWindow(PANEL_NAME);
			}
		}

		void OnDestroy () {
			dark = null;
			views = null;
			closeButton = null;
			closeSmallButton = null;

			// Releases the shared prefab once this instance is destroyed.
			PrefabsHolder.UnloadDailyBonusPanelPrefab ();		
		}
	}

}
