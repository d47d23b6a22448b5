namespace Veltafen
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Реализует функцональность магазина.
    /// </summary>
    public class Shop : Singleton<Shop>, IPanel, IHudPanel<ShopInitData>
    {
        public const string PANEL_NAME = "SHOP_PANEL";

        public UIButton closeButton;

        public UIButton bankButton;

        public UIButton inventoryButton;

        public ToolsStorePanel toolsStorePanel;

        [SerializeField]
        private UIPanelTab bonusesTab;
        [SerializeField]
        private UIPanelTab toolsTab;
        [SerializeField]
        private UIPanelTab foodTab;
        [SerializeField]
        private UIPanelTab otherTab;
        [SerializeField]
        private UIPanelTab ingredientTab;

        /// <summary> Задний фон заменяющий все окна за магазином, </summary>
        private DarkTextureManager dark = new DarkTextureManager();

        /// <summary> Хранит ссылку на последнюю открытую открытую вкладку магазина </summary>
        private OpenedTabType openedTabType;

        /// <summary> Данные, которые заполняются вкладки магазина.
        /// </summary>
        private ShopInitData initData;

        /// <summary> Запоминает, является ли окно видимым,
        /// как только анимация появления или удаления заканчивается.
        /// </summary>
        private bool visible;

        /// <summary>
        /// Устанавливает ссылку на последнюю открытую вкладку магазина.
        /// </summary>
        /// <param name="ott">Порядковый номер вкладки.</param>
        public void SetOpenedTab(OpenedTabType ott)
        {
            this.openedTabType = ott;
        }

        /// <summary> Возвращает последнюю открытую вкладку магазина. </summary>
        /// <returns>Последняя открытая вкладка.</returns>
        public OpenedTabType GetOpenedTab()
        {
            return this.openedTabType;
        }

        /// <summary> Показывает, является ли окно видимым.
        /// </summary>
        /// <returns>Является ли окно видимым, как только анимация появления или удаления заканчивается.</returns>
        public bool IsVisible()
        {
            return this.visible;
        }

        /// <summary> Блокирует кнопки. </summary>
        public void DisableButtons()
        {
            this.bankButton.controlIsEnabled = false;
            this.inventoryButton.controlIsEnabled = false;
            this.closeButton.controlIsEnabled = false;
            this.bonusesTab.controlIsEnabled = false;
            this.toolsTab.controlIsEnabled = false;
            this.foodTab.controlIsEnabled = false;
            this.otherTab.controlIsEnabled = false;
        }

        /// <summary> Разблокирует кнопки. </summary>
        public void EnableButtons()
        {
            this.bankButton.controlIsEnabled = true;
            this.inventoryButton.controlIsEnabled = true;
            this.closeButton.controlIsEnabled = true;
            this.bonusesTab.controlIsEnabled = true;
            this.toolsTab.controlIsEnabled = true;
            this.foodTab.controlIsEnabled = true;
            this.otherTab.controlIsEnabled = true;
        }

        /// <summary> Инициализация магазина. </summary>
        /// <param name="initData">Данные для инициализации.</param>
        public void Init(ShopInitData initData)
        {
            this.initData = initData;

            this.closeButton.SetValueChangedDelegate(
                (btn) =>
                {
                    this.Hide(null);
                });
            this.bankButton.SetValueChangedDelegate((btn) =>
                {
                    if (!Game.GetWindowState().ExistWindow("BANK_PANEL"))
                    {
                        Bank.ShowBank();
                    }
                });

            this.inventoryButton.SetValueChangedDelegate((btn) => this.OnInventoryButton(btn));
        }

        /// <summary> Включает окно с инвентарём. </summary>
        /// <param name="btn">Кнопка, по которой нажали.</param>
        private void OnInventoryButton(IUIObject btn)
        {
            this.Hide(
                (me) =>
                    {
                        switch (Singleton<Shop>.GetSingleton(false).GetOpenedTab())
                        {
                            case OpenedTabType.Bonuses:
                                Inventory.Create(OpenedTabType.Bonuses);
                                break;
                            case OpenedTabType.Different:
                                Inventory.Create(OpenedTabType.Different);
                                break;
                            case OpenedTabType.Foods:
                                Inventory.Create(OpenedTabType.Foods);
                                break;
                            case OpenedTabType.Tools:
                                Inventory.Create(OpenedTabType.Tools);
                                break;
                            case OpenedTabType.Ingredient:
                                Inventory.Create(OpenedTabType.Ingredient);
                                break;
                            default:
                                break;
                        }
                    });
        }

        /// <summary>
        /// Начинает показ окна магазина, с воспроизведением тематического звука
        /// и переключения необходимых кнопок и вкладок.
        /// </summary>
        /// <param name="completeAction">Метод вызываемый по окончанию показа.</param>
        public void Show(Action completeAction)
        {
            Game.GetWindowState().AddWindow(PANEL_NAME);
            GetComponent<UIPanel>().AddTempTransitionDelegate(
                (p, t) =>
                    {
                        if (completeAction != null)
                        {
                            completeAction();
                        }

                        this.visible = true;
                        this.toolsStorePanel
                            .gameObject.SendMessage("StoreWasShown", SendMessageOptions.DontRequireReceiver);
                    });

            this.dark.Create(new Vector3(0, 0, -34));

            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
            }
            
            GetComponent<UIPanel>().StartTransition("Bring In Forward");
        }

        /// <summary>
        /// Начинает удаление окна магазина, удаляет это окно из списка открытых окон,
        /// воспроизводим тематический звук.
        /// </summary>
        /// <param name="completeAction">Метод вызываемый по окончанию удаления окна.</param>
        public void Hide(Action<object> completeAction)
        {
            GetComponent<UIPanel>().AddTempTransitionDelegate(
                (p, t) =>
                    {
                        Game.GetWindowState().RemoveWindow(PANEL_NAME);
                        this.dark.Destroy();
                        
                        if (completeAction != null)
                        {
                            completeAction(null);
                        }

                        this.visible = false;

                        Singleton<MemoryManager>.GetSingleton(false).Unload();
                        UnityEngine.Object.Destroy(this.gameObject);
                    });

            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
            }
            
            GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }

        /// <summary>
        ///  Очищение полей.
        /// </summary>
        private void OnDestroy()
        {
            this.bonusesTab = null;
            this.foodTab = null;
            this.otherTab = null;
            this.ingredientTab = null;
            this.toolsTab = null;

            PrefabsHolder.UnloadStorePanelPrefab();
        }

        /// <summary>Возвращает объект с данными для вкладок магазина </summary>
        /// <returns> Объект с данными для вкладок магазина </returns>
        public ShopInitData GetInitData()
        {
            if (this.initData == null)
            {
                this.initData = new ShopInitData
                    {
                        Tools = Veltafen.DataResources.Res.GetStoreResourceManager().GetToolManager().GetTools().ToType<Veltafen.DataResources.ToolData, Veltafen.DataResources.IStoreElementData>(),
                        Bonuses = Veltafen.DataResources.Res.GetStoreResourceManager().GetBonusManager().GetBonuses().ToType<Veltafen.DataResources.BonusData, Veltafen.DataResources.IStoreElementData>(),
                        Foods = Veltafen.DataResources.Res.GetStoreResourceManager().GetFoodManager().GetFoods().ToType<Veltafen.DataResources.FoodData, Veltafen.DataResources.IStoreElementData>(),
                        Different = Veltafen.DataResources.Res.GetStoreResourceManager().GetDiffManager().GetDiffs().ToType<Veltafen.DataResources.DifferentData, Veltafen.DataResources.IStoreElementData>(),
                        Ingredient = Veltafen.DataResources.Res.GetStoreResourceManager().GetIngredientManager().GetIngredients().ToType<Veltafen.DataResources.IngredientData, Veltafen.DataResources.IStoreElementData>()
                    };
            }

            return this.initData;
        }

        /// <summary>
        /// Создаёт магазин и для открытия определённой вкладки
        /// подготавливает её, перед этим показывая окно магазина.
        /// </summary>
        /// <param name="ott">Номер вкладки.</param>
        public static void Create(OpenedTabType ott)
        {
            Debug.Log(ott);
            GameObject shop = (GameObject)MonoBehaviour.Instantiate(
                PrefabsHolder.GetStorePrefab(),
                new Vector3(0, 0, -35),
                Quaternion.identity);

            if (CrSettings.EnableHDBuild)
            {
                shop.transform.position = new Vector3(0, 120, -35);
            }

            shop.GetComponent<Shop>().Init(shop.GetComponent<Shop>().GetInitData());
            
            shop.GetComponent<Shop>().Show(() =>
                {
                    Singleton<Shop>.GetSingleton(false).ActivateTab(ott);
                });
        }

        /// <summary>
        /// Создаёт магазин и для открытия определённой вкладки
        /// подготавливает её, перед этим показывая окно магазина.
        /// </summary>
        /// <param name="ott">Номер вкладки.</param>
        /// <param name="showedAction">Метод, вызываемый после показа магазина</param>
        public static void Create(OpenedTabType ott, Action showedAction)
        {
            GameObject shop = (GameObject)MonoBehaviour.Instantiate(
                PrefabsHolder.GetStorePrefab(),
                new Vector3(0, 0, -35),
                Quaternion.identity);

            if (CrSettings.EnableHDBuild)
            {
                shop.transform.position = new Vector3(0, 120, -35);
            }

            shop.GetComponent<Shop>().Init(shop.GetComponent<Shop>().GetInitData());

            shop.GetComponent<Shop>().Show(() =>
                {
                    Singleton<Shop>.GetSingleton(false).ActivateTab(ott);
                    if (showedAction != null)
                    {
                        showedAction();
                    }
                });
        }

        public void ActivateTab(OpenedTabType ott)
        {
            switch (ott)
            {
                case OpenedTabType.Bonuses:
                    this.bonusesTab.Value = true;
                    break;
                case OpenedTabType.Different:
                    this.otherTab.Value = true;
                    break;
                case OpenedTabType.Foods:
                    this.foodTab.Value = true;
                    break;
                case OpenedTabType.Tools:
                    this.toolsTab.Value = true;
                    break;
                case OpenedTabType.Ingredient:
                    this.ingredientTab.Value = true;
                    break;
            }
        }
    }
}
