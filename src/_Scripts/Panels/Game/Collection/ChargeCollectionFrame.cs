/*
 * Shows how many elements of one collection the player holds, and turns a complete set plus one of
 * each charge item into one charged collection when the charge button is tapped. Init must run
 * first: it stores the collection, reruns UpdateView on any element or inventory change, wires the
 * price frame and button, and draws the count. ResetView clears the frame for reuse. OnCharge
 * spends the items, grants the collection and its rewards, bumps counters and quests, then saves.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
    // a collection on the collections page: its price frame and the charge (all its elements and the charge items for its rewards)
    [AddComponentMenu("Game/Collection/Charge Collection Frame")]
    [RequireComponent(typeof(PlayerCollectionElementCountChangedHandler))]
    [RequireComponent(typeof(PlayerInventoryItemsChangedCount))]
    public class ChargeCollectionFrame : MonoBehaviour, IGameObject, IDataView<CollectionData>
    {
        // a charge takes one of each
        public const string CHARGE_ITEM_1 = "CH0001";
        public const string CHARGE_ITEM_2 = "CH0002";

        public PriceCollectionFrame priceFrame;
        public SpriteText foundText;
        public UIButton chargeButton;

        private CollectionData data;

        public void Init(CollectionData data)
        {
            this.data = data;

            GetComponent<PlayerCollectionElementCountChangedHandler>().RegisterAction((id, count) => UpdateView());
            GetComponent<PlayerInventoryItemsChangedCount>().RegisterAction((id, count, type) => UpdateView());

            priceFrame.Init(data);
            chargeButton.SetValueChangedDelegate(OnCharge);
            UpdateView();
        }

        public CollectionData GetCollection()
        {
            return data;
        }

        public UIButton GetChargeButton()
        {
            return chargeButton;
        }

        public void ResetView()
        {
            data = null;
            foundText.Text = string.Empty;
            chargeButton.SetValueChangedDelegate(null);
            priceFrame.ResetView();
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        private void UpdateView()
        {
            // ResetView sets data to null but does not unregister the handlers added in Init, so a
            // change arriving after a reset ends here.
            if (data == null) return;

            int found = 0;
            foreach (CollectionElementData element in data.GetCollectionElementDatas())
            {
                if (Game.GetPlayerCollectionManager().HasCollectionElement(element.GetId()))
                {
                    found++;
                }
            }
            // If 3 of 5 elements are held, the text reads 3/5. An element counts once however many
            // copies the player holds, since only HasCollectionElement is asked.
            foundText.Text = found + "/" + data.GetCollectionElementDatas().Count;
        }

        private bool HasChargeItems()
        {
            // Both items must be present, at least one of each; either at zero sends OnCharge to
            // the info panel.
            return Game.GetInventoryManager().GetOtherManager().GetItemCount(CHARGE_ITEM_1) > 0
                && Game.GetInventoryManager().GetOtherManager().GetItemCount(CHARGE_ITEM_2) > 0;
        }

        private void OnCharge(IUIObject btn)
        {
            if (!Game.GetPlayerCollectionManager().HasAllElementsForCollection(data.GetId()))
            {
                return;
            }

            if (!HasChargeItems())
            {
                ShowChargeItemsInfo();
                return;
            }

            Game.GetManualManager().GetMQ0006Controller().DestroyChargeCollectionArrow();

            foreach (CollectionElementData element in data.GetCollectionElementDatas())
            {
                // One copy of each element is taken, so spare copies stay for later charges.
                Game.GetPlayerCollectionManager().RemoveCollectionElement(element.GetId(), 1);
            }
            Game.GetInventoryManager().GetOtherManager().RemoveItem(CHARGE_ITEM_1, 1);
            Game.GetInventoryManager().GetOtherManager().RemoveItem(CHARGE_ITEM_2, 1);

            Game.GetPlayerCollectionManager().AddCollection(data.GetId(), 1);

            foreach (Reward reward in data.GetRewards())
            {
                reward.Process();
            }

            Game.GetGameState().SetLastChargedCollection(data.GetId());
            Singleton<CollectionPanel>.GetSingleton(false).AddChargedCollection(data.GetId());

            Game.GetGameCountersManager().IncreaseCounter("AC_CHARGE_N_COLLECTIONS", 1);
            // The use counter rises by 2, one for each charge item spent above.
            Game.GetGameCountersManager().IncreaseCounter("AC_USE_N_CHARGE_ITEMS", 2);

            Game.GetQuestManager().CompleteQuests(Veltafen.Quests.QuestType.charge_collection);
            // Saving comes after every change above, so one save covers the spent elements and
            // items, the new collection and its rewards.
            Game.Save();

            priceFrame.Animate(null);
        }

        private void ShowChargeItemsInfo()
        {
            // Only one info panel at a time: a tap while it is open does nothing.
            if (Game.GetWindowState().ExistWindow(ChargeElementInfoPanel.PANEL_NAME)) return;

            GameObject go = (GameObject)Instantiate(PrefabsHolder.GetChargeElementInfoPanel(), new Vector3(0f, 120f, -40f), Quaternion.identity);
            go.GetComponent<ChargeElementInfoPanel>().Init(new ChargeElementInfoPanel.InitData()
            {
                Info1 = new ChargeElementInfo((ChargeElementData)Res.GetStoreResourceManager().GetDiffManager().GetData(CHARGE_ITEM_1), 1),
                Info2 = new ChargeElementInfo((ChargeElementData)Res.GetStoreResourceManager().GetDiffManager().GetData(CHARGE_ITEM_2), 1)
            });
            go.GetComponent<ChargeElementInfoPanel>().Show(null);
        }
    }
}
