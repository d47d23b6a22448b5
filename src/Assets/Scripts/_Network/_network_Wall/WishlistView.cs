/*
 * Spreads a user's wishlist over a fixed array of WishView slots. It also wires a change button
 * that closes the network panel and then opens the collection view through the HUD.
 */
using System;

using Veltafen.DataResources;

using UnityEngine;

namespace Veltafen
{
	[AddComponentMenu("Network/Wall/WishlistView")]
	public class WishlistView : Singleton<WishlistView>, IGameObject, IDataView<Network.WishlistData>
	{
		#region class Controls
		[Serializable]
		public class Controls : IViewControls<Network.WishlistData>
		{
			public WishView[] views;
			public UIButton changeButton;
			
			private Network.WishlistData data;
			private IGameObject parent;
			
			public void Init(Network.WishlistData data, IGameObject parent)
			{
				this.data = data;
				this.parent = parent;
				
				System.Collections.Generic.List<ICollectionInfo> list = data.GetItems();
				
				// Slots are filled in list order and the rest are reset: with 5 slots and 3 items,
				// slots 0 to 2 show items and slots 3 and 4 are blanked. Items past views.Length
				// are not shown.
				for(int i = 0; i < views.Length; i++)
				{
					if(i < list.Count)
					{
						views[i].Init(new WishView.InitData() { UserId = data.GetUserId(), Element = list[i]});
					}
					else
					{
						views[i].ResetView();
					}
				}
				changeButton.SetValueChangedDelegate(OnChangeButton);
			}
			
			public void Reset()
			{
				for(int i = 0, cnt = views.Length; i < cnt; i++)
				{
					views[i].ResetView();
				}
				changeButton.SetValueChangedDelegate(null);
			}
			
			#region Handlers
			private void OnChangeButton(IUIObject btn)
			{
				// The HUD call is the hide completion, so it runs after the network panel finishes
				// hiding.
				NetworkPanel.GetSingleton(false).Hide(delegate(object t)
				    {
						HUDPanel.GetSingleton(false).CollectionButtonClick();
					});
			}
			#endregion
		}
		#endregion
		
		#region fields
		public Controls controls;

		#endregion

		#region methods
		public void Init(Network.WishlistData data)
		{
			controls.Init(data, this);
		}
		
		public void ResetView()
		{
			controls.Reset();
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}
		#endregion
	}
}
