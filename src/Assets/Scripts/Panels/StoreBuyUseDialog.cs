/*
 * Runs the store dialog for a single item. Create spawns the prefab and calls Init, then Show.
 * Init fills the name, description, price, currency icon, the player's gold and silver and the
 * item count from StoreBuyUseDialogData, then subscribes to inventory, stats and quest-stage
 * changes. Buying is left to the caller's BuyAction, while using is done here for bonus and food
 * items the player holds. Closing removes the tutorial arrows tied to BON002 and F0001 before
 * hiding, and OnDestroy drops the field references and unloads the prefab.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;
using Veltafen.Quests;
using Veltafen.Network;

namespace Veltafen
{
    [RequireComponent(typeof(PlayerStatsChangedHandler))]
    [RequireComponent(typeof(PlayerInventoryItemsChangedCount))]
    public class StoreBuyUseDialog : BasePanel<StoreBuyUseDialog.StoreBuyUseDialogData>
    {
        public const string PANEL_NAME = "STORE_BUY_USE_DIALOG";

	    [SerializeField] private SpriteText nameText;
	    [SerializeField] private SpriteText descriptionText;
	    [SerializeField] private SpriteText priceText;
	    [SerializeField] private SpriteBase moneyTypeIcon; // ссылка на текстуру moneyType
	    [SerializeField] private SpriteText playerGoldCount;
        [SerializeField] private SpriteText playerSilverCount;
        /// <summary>
        /// Shows how many units of the element the player holds, as computed by GetItemCount.
        /// </summary>
        [SerializeField] private SpriteText itemCount;
	    [SerializeField] private UIButton buyButton;
	    [SerializeField] private UIButton useButton;
	    [SerializeField] private UIButton closeButton;
	    [SerializeField] private SpriteBase elementIcon;  // ссылка на текстуру элемента

        public class StoreBuyUseDialogData
        {
            public IStoreElementData Element { get; set; }
            public Action BuyAction { get; set; } // это действие будет совершено при нажатии на кнопку buy
        }

        public override string GetPanelName()
        {
            return StoreBuyUseDialog.PANEL_NAME;
        }

        /// <summary>
        /// Runs whenever the dialog is disabled, including on its way to destruction, so the use
        /// arrow created in OnQuestStageChanged does not outlive the dialog.
        /// </summary>
        public void OnDisable()
        {
            Game.GetManualManager().destroy_use_arrow_on_store_buy_use_dialog();
        }

        public override void Init(StoreBuyUseDialogData initData)
	    {
            // base.Init runs first; the later handlers read this same data back through
            // GetPanelData.
            base.Init(initData);

            nameText.Text = initData.Element.GetName();
		    descriptionText.Text = initData.Element.GetDescription();
            priceText.Text = initData.Element.GetPrice().ToString();

            // A money type that is neither gold nor silver leaves the icon with its prefab
            // texture.
            if (initData.Element.GetMoneyType() == MoneyType.gold)
            {
                moneyTypeIcon.SetTex(TexturesHolder.GetGoldTexture());
            }
            else if (initData.Element.GetMoneyType() == MoneyType.silver)
            {
                moneyTypeIcon.SetTex(TexturesHolder.GetSilverTexture());
            }

            // Stats, count and the Use button are drawn once here; later changes arrive through
            // the handlers registered below.
            UpdatePlayerStats();
            UpdateItemCount();
            UpdateUseButton();

            buyButton.SetValueChangedDelegate(OnBuy);
            closeButton.SetValueChangedDelegate(OnClose);
            GetComponent<PlayerInventoryItemsChangedCount>().RegisterAction(OnInventoryChanged);
            GetComponent<PlayerStatsChangedHandler>().RegisterAction(OnPlayerStatsChanged);
            GetComponent<QuestStageChangedHandler>().RegisterAction(OnQuestStageChanged);

            elementIcon.SetTex(initData.Element.GetTexture());



            // Both manual-manager hooks are told which element opened the dialog.
            Game.GetManualManager().buy_use_panel_opened(initData.Element);
            Game.GetManualManager().GetMQ0008Controller().buy_use_panel_opened(initData.Element);
	    }

        private void OnQuestStageChanged(Quest quest)
        {
            // The use arrow appears only while MQ0002 is running and sits at stage 20; any other
            // quest or stage is ignored.
            if(quest.GetId() == "MQ0002" && quest.IsRunning() && quest.GetStage() == 20)
            {
                Game.GetManualManager().create_use_arrow_on_store_buy_use_dialog();
            }
        }

        private void OnInventoryChanged(string id, int count, InventoryItemType iType)
        {
            // Events for other items are ignored. A match refreshes both the count and the Use
            // state; for example, eating the last food unit sets the count to 0 and disables Use.
            if(GetPanelData().Element.GetId() == id)
            {
                UpdateItemCount();
                UpdateUseButton();
            }
        }

        private void OnPlayerStatsChanged(PlayerAPI.PlayerStatsParam param)
        {
            // Each case animates the label from the old amount to the new one with NumberText; all
            // updates both currencies, and any other stats type leaves both labels unchanged.
            if(param.StatsType == PlayerAPI.StatsType.gold)
            {
                playerGoldCount.GetComponent<NumberText>().SetNumber(param.OldParam.Gold, param.Gold, 0, 1f, NumberText.NumberMode.Single);
            }
            if (param.StatsType == PlayerAPI.StatsType.silver)
            {
                playerSilverCount.GetComponent<NumberText>().SetNumber(param.OldParam.Silver, param.Silver, 0, 1f, NumberText.NumberMode.Single);
            }
            if (param.StatsType == PlayerAPI.StatsType.all)
            {
                playerGoldCount.GetComponent<NumberText>().SetNumber(param.OldParam.Gold, param.Gold, 0, 1f, NumberText.NumberMode.Single);
                playerSilverCount.GetComponent<NumberText>().SetNumber(param.OldParam.Silver, param.Silver, 0, 1f, NumberText.NumberMode.Single);
            }

        }

        private void UpdatePlayerStats()
        {
            // Plain text is set once at Init; later changes are animated by OnPlayerStatsChanged
            // instead.
            playerGoldCount.Text = Game.GetPlayerStats().GetGold().ToString();
            playerSilverCount.Text = Game.GetPlayerStats().GetSilver().ToString();
        }

        private void UpdateItemCount()
        {
            int itemCountInt = GetItemCount();
            if (itemCountInt == 0)
            {
                itemCount.Text = 0.ToString();
            }
            else
            {
                itemCount.Text = itemCountInt.ToString();
            }
        }

        private void UpdateUseButton()
        {
            IStoreElementData element = GetPanelData().Element;
            // These six types keep Use disabled whatever the count. Unlisted types get 0 from
            // GetItemCount's default branch, so in practice only bonus and food items with at
            // least one unit held enable it.
            if(element.GetStoreDataType() == StoreDataType.different || // пока что можно использовать только бонусы и еду
                element.GetStoreDataType() == StoreDataType.charge_element || 
                element.GetStoreDataType() == StoreDataType.charge_story_collection_element ||
                element.GetStoreDataType() == StoreDataType.weapon ||
                element.GetStoreDataType() == StoreDataType.tool ||
                element.GetStoreDataType() == StoreDataType.ingredient)
            {
                useButton.controlIsEnabled = false;
            }
            else
            {
                if (GetItemCount() > 0)
                {
                    useButton.controlIsEnabled = true;
                    useButton.SetValueChangedDelegate(OnUse);

                }
                else
                {
                    useButton.controlIsEnabled = false;
                }
            }
            
        }

        private int GetItemCount()
        {
            IStoreElementData element = GetPanelData().Element;

            // Each store type maps to its own inventory sub-manager; different, charge_element,
            // charge_story_collection_element and weapon all share the other manager, and unlisted
            // types count as 0.
            switch (element.GetStoreDataType())
            {
                case StoreDataType.bonus:
                    return Game.GetInventoryManager().GetBonusManager().GetItemCount(element.GetId());

                case StoreDataType.food:
                    return Game.GetInventoryManager().GetFoodManager().GetItemCount(element.GetId());

                case StoreDataType.tool:
                    return Game.GetInventoryManager().GetToolManager().GetItemCount(element.GetId());

                case StoreDataType.different:
                    return Game.GetInventoryManager().GetOtherManager().GetItemCount(element.GetId());

                case StoreDataType.charge_element:
                    return Game.GetInventoryManager().GetOtherManager().GetItemCount(element.GetId());

                case StoreDataType.charge_story_collection_element:
                    return Game.GetInventoryManager().GetOtherManager().GetItemCount(element.GetId());

                case StoreDataType.weapon:
                    return Game.GetInventoryManager().GetOtherManager().GetItemCount(element.GetId());

                case StoreDataType.ingredient:
                    return Game.GetInventoryManager().GetIngredientManager().GetItemCount(element.GetId());
                default:
                    return 0;
            }
        }

        private void OnBuy(IUIObject btn) //действие для кнопки buy
        {
            // The dialog buys nothing itself, and a null BuyAction makes the Buy button do
            // nothing.
            if(GetPanelData().BuyAction != null)
            {
                GetPanelData().BuyAction();
            }
        }

        private void OnUse(IUIObject btn) //действие для кнопки use
        {
            IStoreElementData element = GetPanelData().Element;
            // The count is read again at click time, and an empty stack makes the click do
            // nothing.
            if(GetItemCount() > 0)
            {
                switch(GetPanelData().Element.GetStoreDataType())
                {
                    case StoreDataType.bonus:
                        // One bonus unit is consumed and activated by id, then the USE_BONUS
                        // tutorial quests are completed; for BON002 alone the manual manager is
                        // also told before the dialog closes.
                        Game.GetInventoryManager().GetBonusManager().RemoveItem(element.GetId(), 1);
                        Game.GetActiveBonusManager().AddBonus(element.GetId());
                        Game.GetQuestManager().CompleteTutorialQuests("USE_BONUS");

                        if(element.GetId() == "BON002")
                        {
                            Game.GetManualManager().bonus_used(element);
                        }
                        OnClose(null);
                        break;
                    case StoreDataType.food:
                        // At full health the food is kept and the full-health message is shown
                        // instead of eating.
                        if (!Game.GetPlayerStats().IsFullHealth())
                        {
                            Game.GetInventoryManager().GetFoodManager().RemoveItem(element.GetId(), 1);

                            IEffectData<FoodEffect> effect = Res.GetEffectsDataManager().GetFoodEffectManager().GetEffect(((FoodData)element).GetEffect());
                            if (effect == null)
                            {
                                Debug.LogError("not exist such food effect" + ((FoodData)element).GetEffect());
                                break;
                            }

                            // A non-zero tag raises the health cap before healing; for example, a
                            // tag of 10 with a value of 30 first lifts the cap by 10, then adds 30
                            // health.
                            if (effect.GetTag() != 0)
                            {
                                Game.GetPlayerStats().AddMaxHeathAddition(effect.GetTag());
                            }
                            Game.GetPlayerStats().AddHealth(effect.GetValue());
                            // Eating F0001 is reported to the MQ0008 controller before the dialog
                            // closes.
                            if(element.GetId() == "F0001")
                            {
                                Game.GetManualManager().GetMQ0008Controller().UseF0001();
                            }

                            OnClose(null);
                        }
                        else
                        {
                            ObjectUtils.CreateFullHealthMsg();
                        }
                        break;
                }
            }
        }
 
        private void OnClose(IUIObject btn)
        {
            // While MQ0002 runs, closing the BON002 dialog removes its buy and use arrows; the
            // F0001 branch below does the same for the MQ0008 arrows. Both run before Hide.
            if(GetPanelData().Element.GetId() == "BON002")
            {
                Quest mq0002 = Game.GetQuestManager().GetQuest("MQ0002");
                if (mq0002.IsRunning())
                {
                    Game.GetManualManager().DestroyMQ0002BuyArrow();
                    Game.GetManualManager().destroy_use_arrow_on_store_buy_use_dialog();

                }
            }

            if (GetPanelData().Element.GetId() == "F0001")
            {
                Quest mq0008 = Game.GetQuestManager().GetQuest("MQ0008");
                if (mq0008.IsRunning())
                {
                    Game.GetManualManager().GetMQ0008Controller().DestroyArrowOnBuyButton();
                    Game.GetManualManager().GetMQ0008Controller().destroy_use_arrow_on_store_buy_use_dialog();

                }
            }

            Hide(null);
        }

	    // для создания панели покупки
	    public static void Create(StoreBuyUseDialogData data)
	    {
            // Init runs before Show, so the fields and handlers are set by the time the panel
            // appears.
            GameObject prefab = ObjectUtils.CreateGameObject(PrefabsHolder.GetStoreBuyUseDialogPrefab(),
     												         0.0f, 120.0f, -110.0f);
            prefab.GetComponent<StoreBuyUseDialog>().Init(data);
		    prefab.GetComponent<StoreBuyUseDialog>().Show(null);
	    }

	    /// <summary>
	    /// Releases the serialized references and asks PrefabsHolder to unload the dialog prefab
	    /// once this instance is destroyed.
	    /// </summary>
	    private void OnDestroy()
	    {
		    nameText = null;
		    descriptionText = null;
		    priceText = null;
		    moneyTypeIcon = null;
		    playerGoldCount = null;
            playerSilverCount = null;
		    itemCount = null;
		    buyButton = null;
		    useButton = null;
		    closeButton = null;
		    elementIcon = null;

		    PrefabsHolder.UnloadStoreBuyUseDialogPrefab();
	    }
    }
}
