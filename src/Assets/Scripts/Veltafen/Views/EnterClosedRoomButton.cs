/*
 * A button that unlocks a closed location, given by its id, for gold and then enters it. Init
 * shows the unlock price and the required-level text and binds the click. OnOpen looks the
 * location up again. When the unlock is priced in gold and the player has enough, it opens the
 * location, deducts the gold, reports the purchase, computes the room rewards, then hides the
 * enter-room panel and loads the scene. Too little gold opens the bank unless the bank is already
 * open.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	[RequireComponent(typeof(UIButton))]
	[AddComponentMenu("Game/EnterRoom/Enter Closed Room Button")]
	public class EnterClosedRoomButton : MonoBehaviour, IGameObject, IDataView<int>
	{
		[System.Serializable]
		public class Controls : BaseViewControls<int>
		{
			public SpriteText priceText;
			
			public SpriteText reqLevelText;
			
			public override void Init (int data, IGameObject parent)
			{
				base.Init (data, parent);
				
				Location location = Res.GetLocationManager().GetLocation(data);
				
				priceText.Text = location.GetUnlockInfo().GetPrice().ToString();
				
				string reqLevelStr = Localization.GetText("s5_needed_level");
				// The %level% placeholder in the localized text is replaced with the unlock's
				// minimum level.
				reqLevelStr = TextUtils.ReplaceVar(reqLevelStr , "%level%" , location.GetUnlockInfo().GetMinLevel().ToString()); 
				
				reqLevelText.Text = reqLevelStr ;
				
				parent.GetGameObject().GetComponent<UIButton>().
					SetValueChangedDelegate(OnOpen);
			}
			
			private void OnOpen(IUIObject btn)
			{
				Location location = Res.GetLocationManager().GetLocation(data);
				
				// Only gold unlocks act on a click. A location priced in any other money type
				// makes the click do nothing.
				if(location.GetUnlockInfo().GetMoneyType() == MoneyType.gold)
				{
					if(Game.GetPlayerStats().GetGold() >= location.GetUnlockInfo().GetPrice())
					{
                        // The location is opened before the gold is taken. AddGold is given false
                        // as a second argument here, unlike the one-argument calls in the
                        // transactions.
                        Game.GetPlayerLocationsManager().Open(location.GetId());
                        Game.GetPlayerStats().AddGold(-location.GetUnlockInfo().GetPrice(), false);
						
						// Statistics
						Singleton<StatsManager>.GetSingleton().SendPurchase("UNLOCK_" + location.GetId(), 0, location.GetUnlockInfo().GetPrice());

						// Room rewards are computed after the unlock and before the scene loads.
						GamePlay.ComputeRoomRewardData(location);
						
						if(Singleton<XCODE>.GetSingleton(false)){
							Singleton<XCODE>.GetSingleton(false).SendPurchaseForBuxesStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), "enter_closed_room", location.GetUnlockInfo().GetPrice(), "gold");
						}
												
						Singleton<EnterRoomPanel>.GetSingleton().Hide((object t) =>
						{
							if(Singleton<XCODE>.GetSingleton(false)){
								LocationType locationType = Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId());
								Singleton<XCODE>.GetSingleton(false).SendEnterLocationTypeEvent(locationType.ToString());
							}
							
							// Tutorial step ms_205 gets its click callback inside the hide
							// callback, just before the level loads.
							if(Game.GetManualManager().GetCurrentStep() == "ms_205")
							{
								Game.GetManualManager().click_on_open_for_button_on_set_ms_205();
							}
								
							ObjectUtils.LoadLevel(location.GetScene());
						});
					}
					else
					{
                        // The BANK_PANEL check means repeated clicks with too little gold do not
                        // open a second bank.
                        if (!Game.GetWindowState().ExistWindow("BANK_PANEL"))
                        {
                            Bank.ShowBank();
                        }	
					}
				}
			}
			
			public override void Reset ()
			{
				priceText.Text = string.Empty;
				reqLevelText.Text = string.Empty;
			}
		}
		
		public Controls controls;

        public void Init(int data)
        {
            controls.Init(data, this);
        }

        public void ResetView()
        {
            controls.Reset();
        }

        public GameObject GetGameObject()
        {
            return this.gameObject;
        }
	}
}
