/*
 * Shows a purchase panel for one tool, with its name, description, icon, price, the coin icon for
 * gold or silver and the number the player owns. Show and Hide override the base behaviour. Show
 * registers the panel as an open window and places a dark backdrop just behind it. Hide waits for
 * the dismiss transition to finish, then unregisters the window, removes the backdrop, plays a
 * sound and destroys the panel. Create loads the prefab (an Amazon variant when that build flag is
 * set), then runs Init and Show in that order. The buy button runs a single tool transaction with
 * the panel's data.
 */
using System;
using Veltafen.DataResources;
using UnityEngine;
namespace Veltafen
{
	public class BuyToolPanel : BasePanel<ToolData>
	{
		public const string PANEL_NAME = "BUY_TOOL_PANEL";
		
		[SerializeField]private SpriteText itemName;
		
		[SerializeField]private SpriteText itemDescription;
		
		[SerializeField]private SpriteBase itemIcon;
		
		[SerializeField]private SpriteText itemPrice;
		
		[SerializeField]private SpriteBase moneyIcon;
		
		[SerializeField]private UIButton buyButton;
		
		[SerializeField]private OfferView[] offerViews;
		
		[SerializeField]private UIButton closeButton;
		
		[SerializeField]private SpriteText itemCount;

		private static GameObject prefab;

		/// <summary>
		/// Backdrop created in Show and destroyed when the Hide transition completes; OnDestroy
		/// drops the reference.
		/// </summary>
		private DarkInSearchTextureManager dark = new DarkInSearchTextureManager ();
		private BuyToolInSearchTransaction transaction = new BuyToolInSearchTransaction ();

		public override string GetPanelName ()
		{
			return PANEL_NAME;
		}

		public override void Init (ToolData initData)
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
				// A fixed entry-point string is passed here, so every offer view in this panel
				// reports the same entry point.
				ov.Init ("room_instruments");
			}
			closeButton.SetValueChangedDelegate (OnClose);
			UpdateItemCount ();
			GetComponent<PlayerInventoryItemsChangedCount> ().RegisterAction (OnInventoryChangedCount);
		}

		public override void Show (Action completeAction)
		{
			Game.GetWindowState ().AddWindow (GetPanelName ());
			// The backdrop sits one unit further along z than the panel, so it is drawn behind it.
			dark.Create (StandardPositions.GetCenterVectorOnZ (transform.position.z + 1f));
			// The delegate is added before BringInForward starts the transition, so the callback
			// and appear sound run once the panel has finished coming in.
			this.Panel ().AddTempTransitionDelegate (delegate(UIPanelBase p, EZTransition t) {
				if (completeAction != null) {
					completeAction ();
				}
				// A missing SoundManager singleton skips the sound, so the panel also works
				// without one.
				if (Singleton<SoundManager>.GetSingleton (false)) {
					Singleton<SoundManager>.GetSingleton (false).PlayPanelAppear ();
				}
			});
			this.Panel ().BringInForward ();
		}

		public override void Hide (System.Action<object> completeAction)
		{
			// Every cleanup step, including destroying the panel, waits until the dismiss
			// transition ends; the window stays registered while the panel animates out.
			this.Panel ().AddTempTransitionDelegate (delegate(UIPanelBase p, EZTransition t) {
				Game.GetWindowState ().RemoveWindow (GetPanelName ());
				dark.Destroy ();
				if (completeAction != null) {
					completeAction (null);
				}
				if (Singleton<SoundManager>.GetSingleton (false)) {
					Singleton<SoundManager>.GetSingleton (false).PlayPanelDisappear ();
				}
				Destroy (gameObject);
			});
			this.Panel ().DismissForward ();
		}

		private void UpdateItemCount ()
		{
			int item_count = Game.GetInventoryManager ().GetToolManager ().GetItemCount (GetPanelData().GetId());
			// Only tool changes for this panel's own tool id refresh the owned count.
			if (item_count == 0) {
				itemCount.Text = "0";
			} else {
				itemCount.Text = item_count.ToString ();
			}
		}

		private void OnInventoryChangedCount (string itemId, int iCount, InventoryItemType itemType)
		{
			if (itemType==InventoryItemType.tool) {
				if (itemId == GetPanelData().GetId()) {
					UpdateItemCount ();
				}
			}
		}

		private void OnBuyButton (IUIObject btn)
		{
            transaction.Transaction(GetPanelData());
		}

		private void OnClose (IUIObject btn)
		{
			Hide (null);
		}

		public static GameObject GetPrefab ()
		{
			if (CrSettings.EnableAmazonUnderBuild) {
				Utils.LoadPrefab (ref prefab, "Panels/BuyToolPanelAmazon");
			} else {
				Utils.LoadPrefab (ref prefab, "Panels/BuyToolPanel");
			}
			return prefab;
		}

		public static void Create (ToolData toolData)
		{
			GameObject newObj = ObjectUtils.CreateGameObject (GetPrefab (), 0f, 120f, -40f);
			newObj.GetComponent<BuyToolPanel> ().Init (toolData);
			newObj.GetComponent<BuyToolPanel> ().Show (null);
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
			dark = null;
			prefab = null;
		}
	}
}
