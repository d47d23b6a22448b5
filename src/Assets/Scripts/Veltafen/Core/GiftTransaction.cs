/*
 * Sends an item, a collection element, a collection or an ingredient to a friend after the player
 * confirms. Transaction builds a confirmation dialog whose text names the gift and the receiving
 * friend. Its positive action spawns a wait object and attaches a GiftSendedHandler, whose reply
 * marks the wait as succeeded or failed, and then fires the network request. Local stock is
 * removed inside the callback handed to the wait object's Init, not at the moment the request is
 * sent.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	public class GiftTransaction : ITransaction<GiftTransaction.TransactionData>
	{		
        /// <summary>
        /// Count is used twice: it is the amount sent to the server and the amount removed from
        /// local stock. Sender and Receiver are the player ids passed to SendGift.
        /// </summary>
        public class TransactionData
        {
            public ICollectionInfo Element { get; set; }
            public long Sender { get; set; }
            public long Receiver { get; set; }
            public int Count { get; set; }
        }

		public void Transaction (TransactionData product)
		{
			Action<object> action = delegate(object t) {
					
				GameObject go = (GameObject)UnityEngine.Object.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), StandardPositions.GetCenterVectorOnZ(-50), Quaternion.identity);
				WaitOperationObject wOp = go.GetComponent<WaitOperationObject>();

				// The handler is attached before SendGift runs, so the server's reply always has a
				// listener.
				go.AddComponent<GiftSendedHandler>().RegisterAction( (GiftSendedHandler.MessageData msgData) => {
					wOp.OnSuccess();
				},
				(int code) => {
					wOp.OnFail();
				});

				wOp.Init(delegate() {
					Singleton<GiftFriendsPanel>.GetSingleton().DecreaseElementCount();
					
					// The element's info type decides which store the gift is taken from. A type
					// that matches none of these branches is still sent, but nothing is removed
					// locally.
					if(product.Element.GetInfoType() == CollectionInfoType.ChargeElement){
						Game.GetInventoryManager().GetOtherManager().RemoveItem(product.Element.GetId(), product.Count);
					}
					else if(product.Element.GetInfoType() == CollectionInfoType.CollectionElement){
						Game.GetPlayerCollectionManager().RemoveCollectionElement(product.Element.GetId(), product.Count);
					}
					else if(product.Element.GetInfoType() == CollectionInfoType.CHARACTER){
						Game.GetPlayerCollectionManager().RemoveCollection(product.Element.GetId(), product.Count);
					}
					else if(product.Element.GetInfoType() == CollectionInfoType.ingredient){
						Game.GetInventoryManager().GetIngredientManager().RemoveItem(product.Element.GetId(), product.Count);
					}
				}, null, null);

				NetworkSystem.Instance.SendGift(product.Sender, product.Receiver, product.Element.GetId(), product.Count);
			};

			Action<object> negAction = null;
		
			string text = Localization.GetText("send_gift_confirmation_text");
			// The receiver must be in the loaded friends list, because the name is read directly
			// from the GetFriend result.
			text = TextUtils.ReplaceVars(text, new string[]{"%gift%", "%user%"}, new string[]{product.Element.GetName(), NetworkSystem.Instance.GetFriendsManager().GetFriend(product.Receiver).GetName()});
			
            ConfirmDialog.InitData data = new ConfirmDialog.InitData() {
                DialogTitle = Localization.GetText("confirmation_text"),
                DialogText = text,
                DialogType = ConfirmDialog.DialogType.SendGift,
                PositiveAction = action,
                NegativeAction = negAction,
				DialogImage = product.Element.GetTexture()
            };
            ConfirmDialog.ShowDialog(data);
		}
	}
}
