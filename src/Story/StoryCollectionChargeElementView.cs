/*
 * Shows the charge item a story collection needs and how to get it. When the player's inventory
 * already holds the item, the view shows a check and the owned marker and turns off the ask and
 * buy controls. Otherwise it shows a cross, wires the ask button and fills the buy frame with the
 * collection. Asking opens a friends panel for the charge item when the player is initialized and
 * internet is available. If either is missing, a connection error is shown instead.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;
using Veltafen.Quests;

namespace Veltafen
{
    [AddComponentMenu("Game/StoryCollection/Charge Element")]
    public class StoryCollectionChargeElementView : MonoBehaviour, IGameObject, IDataView<Veltafen.DataResources.StoryCollectionData>
    {
        [System.Serializable]
        public class Controls : BaseViewControls<Veltafen.DataResources.StoryCollectionData>
        {
            public SpriteBase icon;
            public SpriteText name;

            public SpriteBase check;
            public GameObject hasObject;

            public UIButton askButton;
            public BuyChargeStorySetFrame buyChargeFrame;

            private StoreDifferentElementTransaction transaction = new StoreDifferentElementTransaction();

            /// <summary>
            /// The data read later by OnAsk is the inherited member, handed over here through
            /// base.Init.
            /// </summary>
            public override void Init(StoryCollectionData data, IGameObject parent)
            {
                base.Init(data, parent);

                if (Game.GetInventoryManager() == null)
                    UnityEngine.Debug.LogError("player inventory manager is null");

                if (Game.GetInventoryManager().GetOtherManager() == null)
                    UnityEngine.Debug.LogError("other manager is null");

                if (data.GetChargeItem() == null)
                {
                    UnityEngine.Debug.LogError("charge item is null ");
                }

                // Ownership is decided by the charge item's id in the inventory's other-items
                // manager.
                if (Game.GetInventoryManager().GetOtherManager().HasItem(data.GetChargeItem().GetId()))
                {
                    // The icon and the name are the same in both branches. Only the check mark,
                    // the owned marker and the controls differ.
                    icon.SetTex(data.GetChargeItem().GetTexture());
                    check.SetTex(TexturesHolder.GetCheckTexture());
                    hasObject.SetActiveRecursively(true);
                    askButton.gameObject.SetActiveRecursively(false);
                    buyChargeFrame.gameObject.SetActiveRecursively(false);
                }
                else
                {
                    icon.SetTex(data.GetChargeItem().GetTexture());
                    check.SetTex(TexturesHolder.GetCrossTexture());
                    hasObject.SetActiveRecursively(false);

                    askButton.SetValueChangedDelegate(OnAsk);

                    buyChargeFrame.Init(data);
                }

                name.Text = data.GetChargeItem().GetName();
            }

            private void OnAsk(IUIObject btn)
            {
                if (Game.StorageManager.PlayerInitialized() && NetworkSystem.IsInternetAccess)
                {
                    // The friends panel is spawned at 0, 120, -40 in world space and given the
                    // current friend list and the charge item to request.
                    GameObject go = (GameObject)GameObject.Instantiate(PrefabsHolder.GetAskFriendsPanel(), new Vector3(0f, 120f, -40f), Quaternion.identity);
                    go.GetComponent<AskFriendPanel>().Init(new AskFriendPanel.InitData()
                    {
                        Friends = NetworkSystem.Instance.GetFriendsManager().GetFriends(),
                        Element = data.GetChargeItem()
                    });

                    go.GetComponent<AskFriendPanel>().Show(null);
                }
                else
                {
                    Singleton<HUDPanel>.GetSingleton().ShowInternetConnectionError();
                }
            }

            public override void Reset()
            {

            }
        }

        public Controls controls;

        public void Init(Veltafen.DataResources.StoryCollectionData data)
        {
            controls.Init(data, this);
        }

        public void ResetView()
        {
            controls.Reset();
        }

        public GameObject GetGameObject()
        {
            return this.gameObject;
        }
    }
}
