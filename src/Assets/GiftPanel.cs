/*
 * Shows the player's pending gifts in a scrolling list and lets them close the panel or claim
 * every gift at once for a silver price. Create instantiates the prefab, and Init passes the gift
 * list to the nested Controls, which groups it into list rows of GiftViewContainer cells and wires
 * the buttons. Show then plays the intro transition over a darkening layer. Take-all goes through
 * a confirmation dialog, a wait object and a network request. The local gift list and the count
 * are cleared as soon as the request is sent, but silver is charged and items are granted only in
 * the success callback. Hide destroys the panel when its dismiss transition ends.
 */
using System;
using System.Collections.Generic;

using Veltafen.DataResources;
using Veltafen.Data;
using Veltafen.Network;


using UnityEngine;

namespace Veltafen
{
    [RequireComponent(typeof(UIPanel))]
    public class GiftPanel : Singleton<GiftPanel>, IPanel, IGameObject, IHudPanel<List<GiftData>>
    {
        /// <summary>
        /// Key under which Show registers the panel with the window state and Hide removes it
        /// again, so both must use the same value.
        /// </summary>
        public const string PANEL_NAME = "GIFTS_PANEL";
        
        /// <summary>
        /// Darkening layer created in Show and destroyed inside Hide's transition callback.
        /// </summary>
        private DarkTextureManager dark = new DarkTextureManager();


        #region Controls

        /// <summary>
        /// Serialized, so its UI references are assigned on the prefab rather than looked up in
        /// code.
        /// </summary>
        public Controls controls;  
        
        [Serializable]
        public class Controls : BaseViewControls<List<GiftData>>
        {
            public UIButton closeButton;
            public UIButton takeAllButton;

            public SpriteText giftCountText;

            public UIScrollList list;

            public SpriteText priceText;
            public SpriteBase moneyTypeSprite;

            public GameObject giftViewContainer;           
            /// <summary>
            /// Cost of taking all gifts. It is shown in priceText by Init, compared with the
            /// player's silver in OnTakeAll and deducted in the success callback. The comparison
            /// always uses silver, whatever moneyType says.
            /// </summary>
            private int price = 150;
            /// <summary>
            /// Within this class it is read only in Init, where it chooses the currency icon.
            /// </summary>
            private MoneyType moneyType = MoneyType.silver;


            /// <summary>
            /// Called through GiftPanel.UpdateGiftCountText by the take-all path and by single-gift
            /// takes in GiftView, after gifts have been removed from the gift manager.
            /// </summary>
            public void UpdateGiftCountText(int cnt)
            {
                giftCountText.Text = cnt.ToString();
            }

            public override void Init(List<GiftData> data, IGameObject parent)
            {
                base.Init(data, parent);

                // Each group returned by Split becomes one scroll-list row built from
                // giftViewContainer. GiftViewContainer.Init fills that row's cells from the group
                // and blanks any cells left over.
                List<List<GiftData>> splitList = data.Split<GiftData>(8);
                for (int i = 0; i < splitList.Count; i++)
                {
                    IUIListObject listObj = list.CreateItem(giftViewContainer);
                    listObj.gameObject.GetComponent<GiftViewContainer>().Init(splitList[i]);
                }

                // Shows the total number of gifts, not the number of rows.
                giftCountText.Text = data.Count.ToString();







                // The handlers are attached here and detached in Reset, so Init and Reset must be
                // paired on reuse.
                closeButton.SetValueChangedDelegate(OnClose);
                takeAllButton.SetValueChangedDelegate(OnTakeAll);

                priceText.Text = price.ToString();
                if(moneyType == MoneyType.gold)
                {
                    moneyTypeSprite.SetTex(TexturesHolder.GetGold2Texture());
                }
                else
                {
                    moneyTypeSprite.SetTex(TexturesHolder.GetSilverTexture());
                }

            }

            /// <summary>
            /// parent is the GiftPanel passed by GiftPanel.Init, so this plays the dismiss
            /// transition and then destroys the panel.
            /// </summary>
            private void OnClose(IUIObject btn)
            {
                if (parent != null)
                {
                    parent.GetGameObject().GetComponent<GiftPanel>().Hide(null);
                }
            }

            private void OnTakeAll(IUIObject btn)
            {
                // With null or empty data, or before the player is initialized, the button does
                // nothing and no dialog appears.
                if (data != null && (data.Count > 0) && Game.StorageManager.PlayerInitialized())
                {
                    // Runs only when the confirmation dialog is accepted. If the player's silver
                    // is below price, it opens the bank and sends no request.
                    System.Action<object> posAction = delegate(object t)
                    {
                        if (Game.GetPlayerStats().GetSilver() >= price)
                        {
                            //make a timer 
                            GameObject waitObj = (GameObject)GameObject.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0.0f, 0.0f, -100.0f), Quaternion.identity);
                            // On success it deducts price, grants the items through TakeGifts and
                            // marks the wait object successful. On failure it only marks the wait
                            // object failed, so silver and inventory stay unchanged.
                            waitObj.AddComponent<TakeAllGiftsHandler>().RegisterAction(delegate
                            {
                                Debug.Log("take all success");
                                //now we can substrace silver 
                                Game.GetPlayerStats().AddSilver(-price, false);


                                //now we must take the items from the gifts
                                TakeGifts();

                                waitObj.GetComponent<WaitOperationObject>().OnSuccess();
                            }, delegate(int code)
                            {
                                Debug.Log("take all fail");
                                waitObj.GetComponent<WaitOperationObject>().OnFail();
                            });



                            // The wait object is set up with no callbacks and a 60 second timeout
                            // before the request is sent, so the handler is already in place when
                            // the response arrives.
                            waitObj.GetComponent<WaitOperationObject>().Init(null, null, null, 60.0f);
                            NetworkSystem.Instance.TakeAllGifts(Game.StorageManager.GetUserManager().GetPlayerId());


                            // The count is read before RemoveAll; after it the gift manager would
                            // report zero. For example, 5 pending gifts raise the counter by 5.
                            int cnt = NetworkSystem.Instance.GetGiftManager().GetGifts().Count;
                            if (cnt > 0)
                            {
                                Game.GetGameCountersManager().IncreaseCounter("AC_RECEIVE_N_GIFTS", cnt);
                            }

                            // The gift manager and the list are cleared right away, without
                            // waiting for the server. The Controls' own data list is kept, because
                            // the success callback's TakeGifts still needs it to grant the items.
                            NetworkSystem.Instance.GetGiftManager().RemoveAll();
                            list.ClearList(true);

                            // Refreshes the count text from the gift manager, which has just been
                            // emptied.
                            if (GiftPanel.GetSingleton(false))
                            {
                                GiftPanel.GetSingleton(false).UpdateGiftCountText(NetworkSystem.Instance.GetGiftManager().GetGifts().Count);
                            }

                        }
                        else
                        {
                            Bank.ShowBank();
                        }
                    
                    };

                    // NegativeAction is null, so cancelling the dialog does nothing.
                    ConfirmDialog.InitData initData = new ConfirmDialog.InitData()
                    {
                        DialogTitle = Localization.GetText("take_confirm_title"),
                        DialogText = Localization.GetText("take_all_gifts_message"),
                        DialogImage = null,
                        DialogType = ConfirmDialog.DialogType.TakeGift,      
                        PositiveAction = posAction,
                        NegativeAction = null                     
                    };

                    ConfirmDialog.ShowDialog(initData);


                }


            }

            /// <summary>
            /// Empties the list, blanks the texts, detaches both button handlers and replaces the
            /// currency icon with a transparent texture.
            /// </summary>
            public override void Reset()
            {
                list.ClearList(true);

                giftCountText.Text = string.Empty;

                takeAllButton.SetValueChangedDelegate(null);
                closeButton.SetValueChangedDelegate(null);

                priceText.Text = string.Empty;
                moneyTypeSprite.SetTex(TexturesHolder.GetTransparentTexture());
            }


            /// <summary>
            /// Grants one unit per gift according to the item's info type. ChargeElement and
            /// ChargeStoryCollectionElement go to the other-items manager, ingredient goes to the
            /// ingredient manager, and Collection and CollectionElement go to the player's
            /// collection manager. Unknown types are logged as errors. Gifts with a null item are
            /// skipped.
            /// </summary>
            private void TakeGifts()
            {
                if (data != null)
                {
                    Debug.Log("gift data not null");

                    foreach (GiftData giftData in data)
                    {
                        ICollectionInfo inf = giftData.GetItem();
                        if (inf != null)
                        {
                            Debug.Log("item of type " + inf.GetInfoType() + " not null ");
                            if (inf.GetInfoType() == CollectionInfoType.ChargeElement)
                            {
                                Game.GetInventoryManager().GetOtherManager().AddItem(inf.GetId(), 1);
                            }
                            else if (inf.GetInfoType() == CollectionInfoType.ChargeStoryCollectionElement)
                            {
                                Game.GetInventoryManager().GetOtherManager().AddItem(inf.GetId(), 1);
                            }
                            else if (inf.GetInfoType() == CollectionInfoType.Collection)
                            {
                                Game.GetPlayerCollectionManager().AddCollection(inf.GetId(), 1);
                            }
                            else if (inf.GetInfoType() == CollectionInfoType.CollectionElement)
                            {
                                Game.GetPlayerCollectionManager().AddCollectionElement(inf.GetId(), 1);
                            }
                            else if (inf.GetInfoType() == CollectionInfoType.ingredient)
                            {
                                Game.GetInventoryManager().GetIngredientManager().AddItem(inf.GetId(), 1);
                            }
                            else
                            {
                                Debug.LogError("item with id not found: " + inf.GetId());
                            }
                        }
                        else
                        {
                            Debug.Log("item null");
                        }
                    }

                }
                else
                {
                    Debug.Log("gift data null");
                }

                // Replacing data with an empty list makes the OnTakeAll guard stop any further
                // take-all attempt on this panel.
                data = new List<GiftData>();
            }

        }

        #endregion


        
        #region IPanel implementation

        
        /// <summary>
        /// Passes this panel as parent, which lets OnClose find the GiftPanel to hide.
        /// </summary>
        public void Init(List<GiftData> initData)
        {
            controls.Init(initData, this);
            
        }

        public void Show(Action completeAction)
        {
            Game.GetWindowState().AddWindow(PANEL_NAME);

            // The dark layer is placed one unit further along z than the panel, at the standard
            // centre position.
            dark.Create(StandardPositions.GetCenterVectorOnZ(this.transform.position.z + 1.0f));

            // completeAction is deferred into the transition delegate, so the caller is notified
            // from the panel's transition rather than before it starts.
            GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
            {
                if (completeAction != null)
                {
                    completeAction();
                }
            });


            // Sound is optional: the appear sound plays only when a SoundManager instance exists.
            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
            }

            GetComponent<UIPanel>().StartTransition("Bring In Forward");
        }

        /// <summary>
        /// All cleanup runs in the transition delegate. It unregisters the window, destroys the
        /// dark layer, calls completeAction with null, unloads memory and finally destroys the
        /// panel, so the panel cannot be reused after Hide.
        /// </summary>
        public void Hide(Action<object> completeAction)
        {

            GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
            {
                Game.GetWindowState().RemoveWindow(PANEL_NAME);
                dark.Destroy();

                if (completeAction != null)
                {
                    completeAction(null);
                }

                Singleton<MemoryManager>.GetSingleton(false).Unload();

                GameObject.Destroy(gameObject);
            });

            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
            }

            GetComponent<UIPanel>().StartTransition("Dismiss Forward");            
        }
        
        /// <summary>
        /// Because Hide destroys the game object, this runs after every dismissal. It drops the UI
        /// references and unloads the gift panel prefab.
        /// </summary>
        void OnDestroy()
        {
            Debug.Log("OnDestroy GiftPanel");

            dark = null;
            controls.giftViewContainer = null;
            controls.giftCountText = null;
            controls.list = null;
            controls.takeAllButton = null;
            controls.closeButton = null;
            controls.moneyTypeSprite = null;
            controls = null;

            PrefabsHolder.UnloadGiftPanelPrefab();
        }

        #endregion


        #region IHudPanel implementation

        public void UpdateGiftCountText(int cnt)
        {
            controls.UpdateGiftCountText(cnt);
        }

        #endregion

        #region IGameObject implementation

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        #endregion



        #region static part of class

        /// <summary>
        /// The prefab is placed at a fixed position. Init must run before Show so the list and
        /// buttons are ready when the intro transition plays.
        /// </summary>
        public static void Create(List<GiftData> gifts, System.Action completeAction = null)
        {

            GameObject panel = (GameObject)GameObject.Instantiate(PrefabsHolder.GetGiftsPanelPrefab(), new Vector3(0.0f, 120.0f, -30.0f), Quaternion.identity);

            panel.GetComponent<GiftPanel>().Init(gifts);
            panel.GetComponent<GiftPanel>().Show(completeAction);
            
        }

        #endregion

    }



}
