/*
 * Hosts an array of bank slots and passes one product to each slot. Init forwards to
 * Controls.Init, and ResetView resets every slot.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;
using System;
namespace Veltafen
{
	public class BankPanel : MonoBehaviour, IGameObject, IDataView<List<IBankProductData>>
	{
        [Serializable]
		public class Controls : IViewControls<List<IBankProductData>>
		{
            public BankSlot[] slots;
            private List<IBankProductData> data;
            private IGameObject parent;
		
			public void Init (List<IBankProductData> data, IGameObject parent)
			{
				this.data = data;
				this.parent = parent;
                // The list must hold at least as many products as there are slots; with fewer,
                // data[i] throws ArgumentOutOfRangeException, and extra products are ignored.
                for (int i = 0; i < slots.Length; i++) slots[i].Init(data[i]);
			}

			public void Reset ()
			{
                for (int i = 0; i < slots.Length; i++) slots[i].ResetView();
			}
		}

		public Controls controls;
		
		public void Init (List<IBankProductData> data)
		{
			controls.Init (data, this);
		}

		public void ResetView ()
		{
			controls.Reset ();
		}

		public GameObject GetGameObject ()
		{
			return gameObject;
		}
	}
}
