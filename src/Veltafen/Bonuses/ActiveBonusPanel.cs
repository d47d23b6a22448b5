/*
 * Lists active bonuses in a scroll list and drives their countdown. One persistent instance waits
 * for the game to initialize, then registers add and remove handlers and fills the list from the
 * manager's current bonuses. Its Update calls UpdateBonuses each frame once the game is
 * initialized. It also shows a delayed dialog when a bonus ends, offering to open the shop's bonus
 * tab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Veltafen.DataResources;

namespace Veltafen {
	[RequireComponent(typeof(ActiveBonusAddedHandler))]
	[RequireComponent(typeof(ActiveBonusRemovedHandler))]
	public class ActiveBonusPanel : Singleton<ActiveBonusPanel> {
		public UIScrollList list;
		public GameObject bonusViewPrefab;
		
		/// <summary>
		/// Static guard: the first instance survives scene loads and any later copy destroys
		/// itself.
		/// </summary>
		static bool started = false;
		
		void Start() {
			if(!started) {
				started = true;

				DontDestroyOnLoad(gameObject);
				
				StartCoroutine(cor_Init());
			} else {
				Destroy(gameObject);
			}
		}
		
		/// <summary>
		/// Handlers are registered only after initialization, and Init then rebuilds the list, so
		/// bonuses added before that still appear.
		/// </summary>
		System.Collections.IEnumerator cor_Init() {
			while(Singleton<GameController>.GetSingleton(false).GameInitialized == false) {
				yield return new WaitForSeconds(0.2f);
			}
			
			GetComponent<ActiveBonusAddedHandler>().RegisterAction(OnBonusAdded);
			
			GetComponent<ActiveBonusRemovedHandler>().RegisterAction(OnBonusRemoved);
			
			Init(Game.GetActiveBonusManager().GetActiveBonuses());
		}
		
		public void Init(List<ActiveBonusInfo> infos) {
			// first remove all old items
			list.ClearList(true);
			// then add
			foreach(ActiveBonusInfo info in infos) {
				OnBonusAdded(info);
			}
		}
		
		private void OnBonusAdded(ActiveBonusInfo info) {
			IUIListObject newItem = list.CreateItem(bonusViewPrefab);
			// init newItem 
			newItem.gameObject.GetComponent<ActiveBonusViewContainer>().Init(info);
		}
		
		/// <summary>
		/// Matches rows by bonus id and removes only the first match.
		/// </summary>
		private void OnBonusRemoved(ActiveBonusInfo info) {
			// find info in list
			for(int i = 0; i < list.Count; ++i) {
				IUIListObject item = list.GetItem(i);
				ActiveBonusInfo bInfo = item.gameObject.GetComponent<ActiveBonusViewContainer>().GetBonusInfo();
				if(bInfo.GetData().GetId() == info.GetData().GetId()) {
					// remove it from list
					list.RemoveItem(i, true);
					break;
				}
			}
		}

        public void ShowBonusEndedWarning(string bid) {
            if(Game.GetManualManager().IsQuestsGenerationAllowed() == true) {
            	StartCoroutine(CorShowBonusEndedWarning(bid));
            }
		}
		
		/// <summary>
		/// Checks every 5 s and keeps waiting while a window is open or the player is in a search
		/// room; no dialog appears if the id has no bonus data.
		/// </summary>
		private IEnumerator CorShowBonusEndedWarning(string bid) {
			do {
				yield return new WaitForSeconds(5.0f);
			} while(Game.GetWindowState().ExistWindows() || SceneUtils.IsSearchRoom());

			BonusData bd = Res.GetStoreResourceManager().GetBonusManager().GetBonus(bid);
			
			System.Action pa = delegate() {
				
				Shop.Create(OpenedTabType.Bonuses);
				
			};
			
			if(bd != null) {
				string msg = TextUtils.ReplaceVar(Localization.GetText("bonus_ended_warning_text"), "%bonus%", bd.GetName());
				
				InfoIconDialogYesNo.Data data = new InfoIconDialogYesNo.Data() {
					Title = Localization.GetText("static_warning"),
					Message = msg,
					PositiveButtonTitle = Localization.GetText("btn_store"),
					NegativeButtonTitle = Localization.GetText("btn_close"),
					PositiveAction = pa,
					NegativeAction = null,
					Icon = bd.GetTexture()
				};
				
				InfoIconDialogYesNo.Create(data);
			}
		}
		
		void Update() {
			if(Singleton<GameController>.GetSingleton(false).GameInitialized == false) {
				return;
			}
			
			Game.GetActiveBonusManager().UpdateBonuses(Time.deltaTime);
		}
	}
}
