/*
 * Displays one active bonus as a row in the panel's list: its icon, a countdown text refreshed
 * every frame, and an info button. Init stores the bonus so ActiveBonusPanel can find the row by
 * id, then sets up the controls. The info button opens a description dialog unless another window
 * is already open.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

namespace Veltafen {
	[AddComponentMenu("Game/Bonuses/Active Bonus View Container")]
	public class ActiveBonusViewContainer : MonoBehaviour, IGameObject, IDataView<ActiveBonusInfo> {
		[Serializable]
		public class Controls : BaseViewControls<ActiveBonusInfo> {
			public SpriteBase icon;
			public SpriteText timerText;
			public UIButton bonusInfoButton;
			
			public override void Init(ActiveBonusInfo data, IGameObject parent) {
				base.Init(data, parent);
				
				icon.SetTex(data.GetData().GetTexture());

				int h, m, s;

				// Init builds the first timer text from whole seconds via Sec2HMS; later frames
				// use the bonus's own GetRemainingString.
				Utils.Sec2HMS((int)data.GetRemainingTime(), out h, out m, out s);

				string timerS = TextUtils.FormatTime(h, m, s);

				timerText.Text = timerS;

				bonusInfoButton.SetValueChangedDelegate(OnInfoButton);
			}
			
			/// <summary>
			/// Skips the refresh while data is still null.
			/// </summary>
			public void UpdateTimer() {
				if(data != null) {
					timerText.Text = data.GetRemainingString();
				}
			}
			
			private void OnInfoButton(IUIObject btn) {
				if(Game.GetWindowState().ExistWindows()) {
					return;
				}
				
				Veltafen.DataResources.BonusData bd = data.GetData();

				InfoIconDialog.Data d = new InfoIconDialog.Data() {
					Title = bd.GetName(), 
					Text = bd.GetDescription(),
					Icon = bd.GetTexture(),
					CloseAction = null
				};
				
				InfoIconDialog.Create(d);
			}
			
			public override void Reset() {
			}
		}
		
		public Controls controls;
		
		private ActiveBonusInfo bonusInfo;
		
		public ActiveBonusInfo GetBonusInfo() {
			return bonusInfo;
		}
		
		public void Init(ActiveBonusInfo data) {
			bonusInfo = data;
			
			controls.Init(data, this);
		}
		
		public void ResetView() {
			controls.Reset();
		}
		
		public GameObject GetGameObject() {
			return gameObject;
		}
		
		void Update() {
			controls.UpdateTimer();
		}
	}
}
