/*
 * Shows one wishlist entry: Init sets the icon from the collection item and enables the delete
 * button, while ResetView blanks the icon, unhooks the button and disables it. Deleting removes
 * the item from the player's network wishlist, writes the list and rebuilds the AlchemyWishlist
 * from the result.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	public class AlchemyWishView : MonoBehaviour
	{
		public SpriteBase icon;

		public UIButton deleteButton;

		private ICollectionInfo data;

		public void Init(ICollectionInfo data)
		{
			this.data = data;
			Debug.Log(data.GetTexture());
			this.icon.SetTex(data.GetTexture());
			this.deleteButton.controlIsEnabled = true;
			this.deleteButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onDelete));
		}

		/// <summary>
		/// Reads the data set by Init; ResetView clears both that data and this handler together.
		/// </summary>
		private void onDelete(IUIObject btn)
		{
			NetworkSystem.Instance.GetWishlistManager().Remove(Game.StorageManager.GetUserManager().GetPlayerId(), this.data.GetId());
			NetworkSystem.Instance.WriteWishlist(Game.StorageManager.GetUserManager().GetPlayerId());
			Singleton<AlchemyWishlist>.GetSingleton(false).Init(NetworkSystem.Instance.GetWishlistManager().GetWishlist(Game.StorageManager.GetUserManager().GetPlayerId()));
		}

		public void ResetView()
		{
			this.data = null;
			this.icon.SetTex(TexturesHolder.GetTransparentTexture());
			this.deleteButton.SetValueChangedDelegate(null);
			this.deleteButton.controlIsEnabled = false;
		}
	}
}
