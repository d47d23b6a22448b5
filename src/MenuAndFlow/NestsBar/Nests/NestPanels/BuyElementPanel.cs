/*
 * Shows a purchase panel for one bonus or tool item, with its name, description, icon, price and
 * the coin icon for gold or silver. It also shows how many of the item the player owns and keeps
 * that count current through inventory-change callbacks. Create instantiates the prefab (an Amazon
 * variant when that build flag is set), then sets the entry name, runs Init and runs Show. The
 * entry name must be set before Init, because Init passes it to every offer view. The buy button
 * sends the item to the tool or bonus transaction, depending on its store data type.
 */
using Veltafen.DataResources;
using UnityEngine;
namespace Veltafen
{
	public class BuyElementPanel : BasePanel<IStoreElementData>
	{
		public const string PANEL_NAME = "BUY_ELEMENT_PANEL";
		
		[SerializeField]private SpriteText itemName;
		
		[SerializeField]private SpriteText itemDescription;
		
		[SerializeField]private SpriteBase itemIcon;
		
		[SerializeField]private SpriteText itemPrice;
		
		[SerializeField]private SpriteBase moneyIcon;
		
		[SerializeField]private UIButton buyButton;
		
		[SerializeField]private OfferView[] offerViews;
		
		[SerializeField]private UIButton closeButton;
		
		[SerializeField]private SpriteText itemCount;

		/// <summary>
		/// Shared by every instance and filled lazily by GetPrefab; OnDestroy clears it, so the
		/// next GetPrefab loads it again.
		/// </summary>
		private static GameObject prefab;

		/// <summary>
		/// Entry point passed to the offer views; it stays empty if SetEntryName is not called
		/// before Init.
		/// </summary>
		private string entry_name = string.Empty;
        private StoreBonusElementTransaction bonusTransaction = new StoreBonusElementTransaction();
        private StoreToolElementTransaction toolTransaction = new StoreToolElementTransaction();

		public void SetEntryName (string en)
		{
			entry_name = en;
		}

		public override string GetPanelName ()
		{
			return PANEL_NAME;
		}

		public override void Init (IStoreElementData initData)
		{
			base.Init (initData);
			itemName.Text = initData.GetName ();
			itemDescription.Text = initData.GetDescription ();
			itemIcon.SetTex (initData.GetTexture ());
			itemPrice.Text = initData.GetPrice ().ToString ();
			if (initData.GetMoneyType () == MoneyType.gold) {
				moneyIcon.SetTex (TexturesHolder.GetGoldTexture ());
			} else {
				moneyIcon.SetTex (TexturesHolder.GetSilverTexture ());
			}

			buyButton.SetValueChangedDelegate (OnBuyButton);
			foreach (OfferView ov in offerViews) {
				ov.Init (entry_name);
			}
			closeButton.SetValueChangedDelegate (OnClose);
			UpdateItemCount ();
			GetComponent<PlayerInventoryItemsChangedCount> ().RegisterAction (OnInventoryChangedCount);
		}

		private void UpdateItemCount ()
		{
			int item_count = 0;
			if (GetPanelData().GetStoreDataType() == StoreDataType.bonus) {
                item_count = Game.GetInventoryManager ().GetBonusManager ().GetItemCount (GetPanelData().GetId());
			} else {
                item_count = Game.GetInventoryManager ().GetToolManager ().GetItemCount (GetPanelData().GetId());
			}
			if (item_count == 0) {
				itemCount.Text = "0";
			} else {
				itemCount.Text = item_count.ToString ();
			}
		}

		private void OnInventoryChangedCount (string itemId, int iCount, InventoryItemType itemType)
		{
			// Only tool and bonus changes for this panel's own item id refresh the count; all
			// other inventory events are ignored.
			if (itemType==InventoryItemType.tool || itemType==InventoryItemType.bonus) {
				if (itemId == GetPanelData().GetId()) {
					UpdateItemCount ();
				}
			}
		}

		private void OnBuyButton (IUIObject btn)
		{
            // Only tool and bonus items start a transaction; any other store data type leaves the
            // button with no effect.
            if (GetPanelData().GetStoreDataType() == StoreDataType.tool)
            {
                toolTransaction.Transaction(GetPanelData());
            }
            else if (GetPanelData().GetStoreDataType() == StoreDataType.bonus)
            {
                bonusTransaction.Transaction(GetPanelData());
            }
		}

		private void OnClose (IUIObject btn)
		{
			Hide (null);
		}

		public static GameObject GetPrefab ()
		{
			// The build flag picks which prefab path is loaded into the shared prefab field.
			if (CrSettings.EnableAmazonUnderBuild) {
				Utils.LoadPrefab (ref prefab, "Panels/BuyElementPanelAmazon");
			} else {
				Utils.LoadPrefab (ref prefab, "Panels/BuyElementPanel");
			}
			return prefab;
		}

		public static void Create (IStoreElementData toolData, string entry_name)
		{
			// The order matters: SetEntryName must run before Init so the offer views get the
			// entry name.
			GameObject newObj = ObjectUtils.CreateGameObject (GetPrefab (), 0f, 120f, -40f);
			newObj.GetComponent<BuyElementPanel> ().SetEntryName (entry_name);
			newObj.GetComponent<BuyElementPanel> ().Init (toolData);
			newObj.GetComponent<BuyElementPanel> ().Show (null);
		}

		private void OnDestroy ()
		{
			itemName = null;
			itemDescription = null;
			itemIcon = null;
			itemPrice = null;
			moneyIcon = null;
			buyButton = null;
			offerViews = null;
			closeButton = null;
			itemCount = null;
			prefab = null;
		}
	}
}
