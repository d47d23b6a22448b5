/*
 * Shows one wished item in a wishlist slot with a delete button. Deleting removes the item for
 * that user, writes the wishlist through the network system, and rebuilds the WishlistView
 * singleton from the updated list.
 */
using System;

using Veltafen.DataResources;

using UnityEngine;

namespace Veltafen
{
	[AddComponentMenu("Network/Wall/Wish View")]
	public class WishView : MonoBehaviour, IGameObject, IDataView<WishView.InitData>
	{
		#region class InitData
		public class InitData
		{
			public long UserId{ get; set;}

			public ICollectionInfo Element{ get; set;}
		}
		#endregion

		#region class Controls
		[Serializable]
		public class Controls : IViewControls<WishView.InitData>
		{
			public SpriteBase icon;
			public UIButton deleteButton;
			
			private WishView.InitData data;
			private IGameObject parent;
			
			/// <summary>
			/// Needs non-null data with a non-null Element. The delete button is re-enabled and
			/// re-hooked on every Init, which undoes a previous Reset.
			/// </summary>
			public void Init(WishView.InitData data, IGameObject parent)
			{
				this.data = data;
				this.parent = parent;

				icon.SetTex(data.Element.GetTexture());
				icon.SetTex(data.Element.GetTexture());

				deleteButton.controlIsEnabled = true;
				deleteButton.SetValueChangedDelegate(OnDeleteButton);
			}
			
			public void Reset()
			{
				icon.SetTex(TexturesHolder.GetTransparentTexture());
				deleteButton.SetValueChangedDelegate(null);
				deleteButton.controlIsEnabled = false;
			}
			
			#region Handlers
			/// <summary>
			/// The rebuild after removal moves the remaining items into the lower slots, so this
			/// slot may then show a different item or be reset.
			/// </summary>
			private void OnDeleteButton(IUIObject btn)
			{
				NetworkSystem.Instance.GetWishlistManager().Remove(data.UserId, data.Element.GetId());
				NetworkSystem.Instance.WriteWishlist(data.UserId);
				
				WishlistView.GetSingleton(false).Init(NetworkSystem.Instance.GetWishlistManager().GetWishlist(data.UserId));
			}
			#endregion
		}
		#endregion

		#region fields
		public Controls controls;
		#endregion

		#region methods
		public void Init(WishView.InitData data)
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
