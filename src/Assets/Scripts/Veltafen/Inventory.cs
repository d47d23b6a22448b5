/*
 * Builds the inventory panel from a prefab and drives its open and close transitions. Create
 * instantiates the panel, Init wires the close, store and bank buttons, and Show registers the
 * panel under PANEL_NAME in the window state before starting the bring-in transition. When that
 * transition ends, the caller's continuation runs (it selects the requested tab) and the panel is
 * marked visible. Tab panels poll IsVisible, fill themselves from GetInitData and record their tab
 * through SetOpenedTab. At the end of the dismiss transition, Hide unregisters the window, removes
 * the dark overlay, runs its continuation and destroys the panel object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;

namespace Veltafen
{
    public class Inventory : Singleton<Inventory>, IPanel, IHudPanel<InventoryInitData>
    {
        /// <summary>
        /// Key under which the panel is added to and removed from the game's window state in Show
        /// and Hide.
        /// </summary>
        public const string PANEL_NAME = "INVENTORY_PANEL";

        public static Inventory Instance { get { return GetSingleton(false); } }

        public UIButton closeButton;
        public UIButton storeButton;
        public UIButton bankButton;


        /// <summary>
        /// Dark overlay created in Show and destroyed when the hide transition ends.
        /// </summary>
        DarkTextureManager dark = new DarkTextureManager();


        [SerializeField]
        UIPanelTab bonusesTab;
        [SerializeField]
        UIPanelTab foodsTab;
        [SerializeField]
        UIPanelTab differentTab;
        [SerializeField]
        UIPanelTab ingredientTab;
        [SerializeField]
        UIPanelTab toolTab;
        
        /// <summary>
        /// Holds the lists from the latest GetInitData call; each call replaces it with freshly
        /// fetched lists.
        /// </summary>
        Inventory.InitData initData;
        
		public class InitData
		{
			public List<FoodData> Foods { get; set; }
			public List<BonusData> Bonuses { get; set; }
			public List<DifferentData> Different { get; set; }
			public List<IngredientData> Ingredient { get; set; }
			public List<ToolData> Tools { get; set; }
		}
		
		/// <summary>
		/// Tab that the store button opens in the shop; starts as Bonuses and changes only through
		/// SetOpenedTab, not through ActivateTab.
		/// </summary>
		OpenedTabType openedTabType = OpenedTabType.Bonuses;
		
		public void SetOpenedTab(OpenedTabType ott)
		{
			this.openedTabType = ott;
		}
		
		public OpenedTabType GetOpenedTab()
		{
			return this.openedTabType;
		}
		
		/// <summary>
		/// Set true only after the bring-in transition and the Show continuation have finished, and
		/// false at the end of the hide transition; panels waiting on it initialize on their next
		/// update after that.
		/// </summary>
		bool visible = false;
		public bool IsVisible()
		{
			return visible;
		}
        
        public BonusInventoryPanel bonusPanel;
        
        public void Init(InventoryInitData initData)
        {
            // Close hides with no continuation, so the panel is simply destroyed once the dismiss
            // transition ends.
            closeButton.SetValueChangedDelegate(delegate (IUIObject btn) {
                Hide(null);
            });
            storeButton.SetValueChangedDelegate(OnStoreButton);
            bankButton.SetValueChangedDelegate(delegate (IUIObject btn) {
                // The bank opens only if no BANK_PANEL window is registered, so repeated taps do
                // not stack bank windows.
                if(!Game.GetWindowState().ExistWindow("BANK_PANEL"))
                    Bank.ShowBank();
            });

        }
        
        void OnStoreButton(IUIObject btn)
        {
            // The tab is read only when the hide transition ends, and the shop opens on that tab;
            // a value outside the five cases opens no shop.
            Hide(delegate (object t) {
                switch (Singleton<Inventory>.GetSingleton().GetOpenedTab())
                {
                    case OpenedTabType.Bonuses:
                        Shop.Create(Veltafen.OpenedTabType.Bonuses);
                        break;
                    case Veltafen.OpenedTabType.Different:
                        Shop.Create(Veltafen.OpenedTabType.Different);
                        break;
                    case Veltafen.OpenedTabType.Foods:
                        Shop.Create(Veltafen.OpenedTabType.Foods);
                        break;
                    case Veltafen.OpenedTabType.Ingredient:
                        Shop.Create(Veltafen.OpenedTabType.Ingredient);
                        break;
                    case Veltafen.OpenedTabType.Tools:
                        Shop.Create(Veltafen.OpenedTabType.Tools);
                        break;
                }
            });
        }

        public void Show(Action completeAction)
        {
			Game.GetWindowState().AddWindow(PANEL_NAME);
			
            GetComponent<UIPanel>().AddTempTransitionDelegate(delegate (UIPanelBase p, EZTransition t) {
                // The continuation runs before visible is set, so code it triggers, such as
                // ActivateTab, still sees IsVisible as false.
                if (completeAction != null) completeAction();
                this.visible = true;
                bonusPanel.gameObject.SendMessage("InventoryWasShown", SendMessageOptions.DontRequireReceiver);
            });

            // The overlay sits at the screen centre, one unit further along z than the panel.
            dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1f));

            if(Singleton<SoundManager>.GetSingleton())
                Singleton<SoundManager>.GetSingleton().PlayPanelAppear();

            GetComponent<UIPanel>().StartTransition("Bring In Forward");
        }

        public void Hide(Action<object> completeAction)
        {
            GetComponent<UIPanel>().AddTempTransitionDelegate(delegate (UIPanelBase p, EZTransition t) {
                // The continuation runs while visible is still true and before Destroy, so it can
                // still read this panel's opened tab.
                Game.GetWindowState().RemoveWindow(PANEL_NAME);

                dark.Destroy();

                if (completeAction != null) completeAction(null);

                this.visible = false;
                
                Singleton<MemoryManager>.GetSingleton().Unload();
                
                Destroy(gameObject);
            });
            
            if(Singleton<SoundManager>.GetSingleton())
                Singleton<SoundManager>.GetSingleton().PlayPanelDisappear();

            GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }

        void OnDestroy()
        {
            bonusesTab = null;
            foodsTab = null;
            differentTab = null;
            ingredientTab = null;
            toolTab = null;
            
            dark = null;


            bonusPanel = null;

            closeButton = null;
            storeButton = null;
            bankButton = null;

            PrefabsHolder.UnloadInventoryPanelPrefab();
        }
		
		public Inventory.InitData GetInitData()
		{
			// Every list is fetched anew from the store resource managers, so each tab panel gets
			// the data as it stands at its own call.
			initData = new Inventory.InitData {
				Foods = Veltafen.DataResources.Res.GetStoreResourceManager().GetFoodManager().GetFoods(),
				Bonuses = Veltafen.DataResources.Res.GetStoreResourceManager().GetBonusManager().GetBonuses(),
				Different = Veltafen.DataResources.Res.GetStoreResourceManager().GetDiffManager().GetDiffs(),
				Ingredient = Veltafen.DataResources.Res.GetStoreResourceManager().GetIngredientManager().GetIngredients(),
				Tools = Veltafen.DataResources.Res.GetStoreResourceManager().GetToolManager().GetTools()
			};
			return initData;
		}
		
		public static void Create(OpenedTabType ott)
		{
			GameObject inv = (GameObject)UnityEngine.Object.Instantiate(PrefabsHolder.GetInventoryPrefab(), new Vector3(0, 0, -35), Quaternion.identity);
            if (CrSettings.EnableHDBuild)
                inv.transform.position = new Vector3(0, 120, -35);

			inv.GetComponent<Inventory>().Init(new InventoryInitData());
			inv.GetComponent<Inventory>().Show(() => {
				Singleton<Inventory>.GetSingleton().ActivateTab(ott);
			});
		}
		
		/// <summary>
		/// Same as the one-argument Create, except that showedAction runs after the tab is
		/// activated at the end of the bring-in transition.
		/// </summary>
		public static void Create(OpenedTabType ott, Action showedAction)
		{
			GameObject inv = (GameObject)UnityEngine.Object.Instantiate(PrefabsHolder.GetInventoryPrefab(), new Vector3(0, 0, -35), Quaternion.identity);
            if (CrSettings.EnableHDBuild)
                inv.transform.position = new Vector3(0, 120, -35);

			inv.GetComponent<Inventory>().Init(new InventoryInitData());
			inv.GetComponent<Inventory>().Show(() => {
				Singleton<Inventory>.GetSingleton().ActivateTab(ott);
				if(showedAction!=null) showedAction();
			});
		}
		
		/// <summary>
		/// Only sets the matching tab's Value; an unlisted value leaves all tabs unchanged.
		/// </summary>
		public void ActivateTab(OpenedTabType ott)
		{
			switch(ott)
			{
                case OpenedTabType.Bonuses:
					bonusesTab.Value = true;
					break;
				case OpenedTabType.Different:
					differentTab.Value = true;
					break;
				case OpenedTabType.Foods:
					foodsTab.Value = true;
					break;
				case OpenedTabType.Ingredient:
					ingredientTab.Value = true;
					break;
				case OpenedTabType.Tools:
					toolTab.Value = true;
					break;
			}
		}
    }

    public class InventoryInitData
    {
    }
}
