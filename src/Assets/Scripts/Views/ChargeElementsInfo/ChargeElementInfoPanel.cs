/*
 * Modal panel showing two charge elements side by side. Init passes Info1 and Info2 through
 * Controls to the two element views and wires the close button. Show and Hide register the window
 * name, manage a dark backdrop, and play the panel transitions with window sounds. Hide finishes
 * after the dismiss transition by removing the window entry and the backdrop, calling back with
 * null, and destroying the object.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	[AddComponentMenu("Game/Panels/ChargeElementsInfoPanel/Panel")]
	public class ChargeElementInfoPanel : MonoBehaviour, IPanel, IGameObject, IHudPanel<ChargeElementInfoPanel.InitData>
	{
		public const string PANEL_NAME = "CHARGE_ELEMENT_INFO_PANEL";

		public ChargeElementInfoPanel.Controls controls;

		private DarkTextureManager dark = new DarkTextureManager();

		public void Init(ChargeElementInfoPanel.InitData initData)
		{
			// Info1 and Info2 must both be non-null, because their ids are read for the log before
			// anything else.
			Debug.Log("init with info: " + initData.Info1.GetId() + "," + initData.Info2.GetId());
			this.controls.Init(initData, this);
		}

		public void Show(Action completeAction)
		{
			Game.GetWindowState().AddWindow("CHARGE_ELEMENT_INFO_PANEL");
			this.dark.Create(StandardPositions.GetCenterVectorOnZ(base.transform.position.z + 1f));
			// The callback is attached as a transition delegate, so it runs when the bring-in
			// transition completes rather than immediately.
			base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
			{
				if (completeAction != null)
				{
					completeAction();
				}
			});
			if (Singleton<SoundManager>.GetSingleton(false))
			{
				Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();
			}
			base.GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}

		public void Hide(Action<object> completeAction)
		{
			base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
			{
				Game.GetWindowState().RemoveWindow("CHARGE_ELEMENT_INFO_PANEL");
				this.dark.Destroy();
				if (completeAction != null)
				{
					completeAction(null);
				}
				UnityEngine.Object.Destroy(base.gameObject);
			});
			if (Singleton<SoundManager>.GetSingleton(false))
			{
				Singleton<SoundManager>.GetSingleton(false).PlayWindowDisappear();
			}
			base.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		}

		public GameObject GetGameObject()
		{
			return base.gameObject;
		}

		public class InitData
		{
			public ChargeElementInfo Info1
			{
				get;
				set;
			}

			public ChargeElementInfo Info2
			{
				get;
				set;
			}
		}

		[Serializable]
		public class Controls : BaseViewControls<ChargeElementInfoPanel.InitData>
		{
			public ChargeElementInfoView view1;

			public ChargeElementInfoView view2;

			public UIButton closeButton;

			public override void Init(ChargeElementInfoPanel.InitData data, IGameObject parent)
			{
				base.Init(data, parent);
				this.view1.Init(data.Info1);
				this.view2.Init(data.Info2);
				this.closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnClose));
			}

			public override void Reset()
			{
				this.view1.ResetView();
				this.view2.ResetView();
				this.closeButton.SetValueChangedDelegate(null);
			}

			/// <summary>
			/// Reaches the panel through the parent passed to Init, so Controls must be initialized
			/// before the button is used.
			/// </summary>
			private void OnClose(IUIObject btn)
			{
				this.parent.GetGameObject().GetComponent<ChargeElementInfoPanel>().Hide(null);
			}
		}
	}
}
