/*
 * Chooses what appears under a charge element. When fewer units are owned than the element needs,
 * it activates and initializes the buy pan; otherwise it shows the available view. Controls holds
 * both objects, and Reset hides both of them.
 */
using System;
using UnityEngine;

namespace Veltafen
{
	[AddComponentMenu("Game/Panels/ChargeElementsInfoPanel/Select View")]
	public class ChargeElementSelectView : MonoBehaviour, IGameObject, IDataView<Veltafen.DataResources.ChargeElementInfo>
	{
		public ChargeElementSelectView.Controls controls;

		public void Init(Veltafen.DataResources.ChargeElementInfo data)
		{
			this.controls.Init(data, this);
		}

		public void ResetView()
		{
			this.controls.Reset();
		}

		public GameObject GetGameObject()
		{
			return base.gameObject;
		}

		[Serializable]
		public class Controls : BaseViewControls<Veltafen.DataResources.ChargeElementInfo>
		{
			public GameObject availableView;

			public ChargeElementBuyPanView chargeBuyPanView;

			public override void Init(Veltafen.DataResources.ChargeElementInfo data, IGameObject parent)
			{
				base.Init(data, parent);
				int itemCount = Game.GetInventoryManager().GetOtherManager().GetItemCount(data.GetData().GetId());
				int count = data.GetCount();
				// For example, owning 2 of 3 activates the buy pan, while owning exactly 3 counts
				// as enough and shows the available view.
				if (itemCount < count)
				{
					this.chargeBuyPanView.gameObject.SetActiveRecursively(true);
					this.chargeBuyPanView.Init(data);
					this.availableView.SetActiveRecursively(false);
				}
				else
				{
					this.chargeBuyPanView.gameObject.SetActiveRecursively(false);
					this.availableView.gameObject.SetActiveRecursively(true);
				}
			}

			public override void Reset()
			{
				this.chargeBuyPanView.gameObject.SetActiveRecursively(false);
				this.availableView.SetActiveRecursively(false);
			}
		}
	}
}
