/*
 * Displays a single gift cell: the item's name and icon, the sender's avatar and name, and a take
 * button. Controls.Init fills these fields from the GiftData and the user manager, and falls back
 * to a fixed avatar and sender name when the sender is unknown. Reset blanks the cell and disables
 * its button. Taking a gift asks for confirmation, then grants and saves the item locally before
 * anything is sent. After that it blanks the cell, sends the take request under a wait object,
 * removes the gift from the gift manager, increments the gift counter and refreshes the gift
 * panel's count.
 */
using System;
using Veltafen.Data;
using Veltafen.Network;
using UnityEngine;
using Veltafen.DataResources;
using Veltafen;

namespace Veltafen
{
    [AddComponentMenu("Network/Gift/Gift View")]
    public class GiftView : MonoBehaviour, IGameObject, IDataView<GiftData>
    {
        #region Controls
        public Controls controls;

        [Serializable]
        public class Controls : BaseViewControls<GiftData>
        {
            public SpriteText giftName;

            public SpriteBase giftIcon;
            public SpriteBase senderIcon;

            public UIButton takeButton;

            public SpriteText senderName;


            public override void Init(GiftData data, IGameObject parent)
            {
                base.Init(data, parent);

                // If the gift has no item, Init changes nothing, so the cell keeps whatever it
                // showed before.
                if (data.GetItem() != null)
                {
                    giftName.Text = data.GetItem().GetName();

                    giftIcon.SetTex(data.GetItem().GetTexture());

                    // Senders not found in the user manager get a fixed fallback avatar texture
                    // instead of their own.
                    UserData sender = Game.StorageManager.GetUserManager().GetUser(data.GetSenderId());
                    if (sender != null)
                    {
                        senderIcon.SetTex(Res.GetAvaManager().GetGiftTexture(sender.GetAvatarId()));
                    }
                    else
                    {
                        Debug.Log("sender: " + data.GetSenderId() + " is null ");

                        senderIcon.SetTex(Res.GetAvaManager().GetTexture(2));
                    }

                    // Enables the button and binds it to OnTake, which Reset later undoes with
                    // DisableButton.
                    takeButton.EnableButton(OnTake);

                    long senderId = data.GetSenderId();
                    // The same sender is looked up a second time to fill the name label. A missing
                    // user is labelled with the fixed name below.
                    UserData user = Game.StorageManager.GetUserManager().GetUser(senderId);
                    if (user != null)
                    {
                        senderName.Text = user.GetName();
                    }
                    else
                    {
                        senderName.Text = "Developer";
                    }
				
                }
            }

            /// <summary>
            /// Blanks both icons with a transparent texture and disables the take button, leaving
            /// the cell inert until Init runs again.
            /// </summary>
            public override void Reset()
            {
                giftName.Text = string.Empty;

                giftIcon.SetTex(TexturesHolder.GetTransparentTexture());
                senderIcon.SetTex(TexturesHolder.GetTransparentTexture());

                takeButton.DisableButton();
                senderName.Text = string.Empty;
            }


            /// <summary>
            /// Does nothing when the cell has no data or no item, so no dialog appears.
            /// </summary>
            private void OnTake(IUIObject btn)
            {
                if (data != null)
                {
                    ICollectionInfo collectionItem = data.GetItem();

                    if (collectionItem != null)
                    {
                        //ok dialog in wich will be described that after adding this item something could happen

                        System.Action<object> posAction = delegate(object t)
                        {
                            if (collectionItem.GetInfoType() == CollectionInfoType.CollectionElement)
                            {
                                Game.GetPlayerCollectionManager().AddCollectionElement(collectionItem.GetId(), 1);
                                Game.GetPlayerCollectionManager().Save();
                            }
                            else if (collectionItem.GetInfoType() == CollectionInfoType.Collection)
                            {
                                Game.GetPlayerCollectionManager().AddCollection(collectionItem.GetId(), 1);
                                Game.GetPlayerCollectionManager().AddCollectionElement(collectionItem.GetId(), 1);
                                Game.GetPlayerCollectionManager().Save();
                            }
                            else if (collectionItem.GetInfoType() == CollectionInfoType.ChargeElement)
                            {
                                Game.GetInventoryManager().GetOtherManager().AddItem(collectionItem.GetId(), 1);
                                Game.GetInventoryManager().Save();
                            }
                            else if (collectionItem.GetInfoType() == CollectionInfoType.ChargeStoryCollectionElement)
                            {
                                Game.GetInventoryManager().GetOtherManager().AddItem(collectionItem.GetId(), 1);
                                Game.GetInventoryManager().Save();
                            }
                            else if (collectionItem.GetInfoType() == CollectionInfoType.ingredient)
                            {
                                Game.GetInventoryManager().GetIngredientManager().AddItem(collectionItem.GetId(), 1);
                                Game.GetInventoryManager().Save();
                            }

                            // Counters are saved whatever the item type.
                            Game.GetPlayer().GetGameCountersManager().Save();
						
                            // Blanks this cell and disables its button, so the cell cannot start a
                            // second take for the same gift.
                            Reset();

                            // The wait object's callbacks only report success or failure, because
                            // the item was already granted above.
                            GameObject waitObj = (GameObject)GameObject.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0.0f, 0.0f, -100.0f), Quaternion.identity);
                            waitObj.AddComponent<TakeGiftHandler>().RegisterAction(delegate(GiftData d)
                            {
                                waitObj.GetComponent<WaitOperationObject>().OnSuccess();
                            }, delegate(int c)
                            {
                                waitObj.GetComponent<WaitOperationObject>().OnFail();

                            });


                            waitObj.GetComponent<WaitOperationObject>().Init(null, null, null, 60.0f);


                            // The request is sent and the gift is removed locally by id right
                            // away, without waiting for the server's answer.
                            NetworkSystem.Instance.TakeGift(data);
                            NetworkSystem.Instance.GetGiftManager().RemoveGift(data.GetId());
				
                            // Counts one received gift per take, matching take-all, which adds the
                            // full gift count.
                            Game.GetGameCountersManager().IncreaseCounter("AC_RECEIVE_N_GIFTS", 1);


                            // Updates the count only if the gift panel currently exists.
                            if (GiftPanel.GetSingleton(false))
                            {
                                GiftPanel.GetSingleton(false).UpdateGiftCountText(NetworkSystem.Instance.GetGiftManager().GetGifts().Count);
                            }
                    
                        };


                        // NegativeAction is null, so cancelling just closes the dialog. The item's
                        // texture is shown in the dialog.
                        ConfirmDialog.InitData initData = new ConfirmDialog.InitData()
                        {
                            DialogTitle = Localization.GetText("take_gift_confirm_dlg_text"), 
                            DialogText = Localization.GetText("take_gift_confirm_dlg_title"),
                            DialogType = ConfirmDialog.DialogType.TakeGift, 
                            DialogImage = collectionItem.GetTexture(),
                            PositiveAction = posAction,
                            NegativeAction = null
                        
                        };

                        ConfirmDialog.ShowDialog(initData);
                    }
			
                }

            }


        }

        #endregion

        /// <summary>
        /// Fills the cell with this gift's data and passes the view itself as parent.
        /// </summary>
        public void Init(GiftData data)
        {
            controls.Init(data, this);
        }

        public void ResetView()
        {
            controls.Reset();
        }

        #region IGameObject implementation

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        #endregion



        /// <summary>
        /// Drops the serialized UI references when the cell is destroyed.
        /// </summary>
        void OnDestroy()
        {
            Debug.Log("OnDestroy GiftView");
            controls.giftName = null;

            controls.giftIcon = null;
            controls.senderIcon = null;
            controls.takeButton = null;
            controls.senderName = null;
        }
    }
}
