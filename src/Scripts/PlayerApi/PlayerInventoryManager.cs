/*
 * Keeps the player's store items in five counted lists: tools, bonuses, food, other items and
 * ingredients. InventoryObject pairs an item's store resource data with a count. ItemManager owns
 * one list and resolves new ids through the store resource manager for its item type; after each
 * add or remove it posts a count-changed message and saves the game. PlayerInventoryManager
 * exposes the five ItemManagers and turns them into id-count pairs saved under a single key. On
 * Load it rebuilds them through the type-specific store managers, dropping ids that no longer
 * resolve.
 */
using UnityEngine;
using Veltafen.DataResources;
using System.Collections.Generic;
using System.Linq;

namespace Veltafen {
	/// <summary>
	/// An item's identity comes from its store data, so GetId needs that data to be set.
	/// </summary>
	public class InventoryObject : IItem, IInventoryItem<IStoreElementData>
	{
		
		IStoreElementData data;
		int count;
		InventoryItemType itemType;
		
		public InventoryObject(IStoreElementData data, int count, InventoryItemType type)
		{
			this.data = data;
			this.count = count;
			itemType = type;
		}

		public IStoreElementData GetResourceData() {
			return data;
		}

		public InventoryItemType GetItemType()
		{
			return itemType;
		}
		
		public int GetCount()
		{
			return count;
		}
		
		public string GetId()
		{
			return this.data.GetId();
		}

		public void Add(int c)
		{
			count += c;
		}

		/// <summary>
		/// Clamps at zero; ItemManager.RemoveItem then drops any item whose count is 0.
		/// </summary>
		public void Remove(int c)
		{
			count -= c;
			if (count < 0)
			{
				count = 0;
			}
		}
		/// <summary>
		/// Unlike GetId, tolerates missing data and returns an empty string.
		/// </summary>
		public string GetDescription ()
		{
			if (this.data != null)
				return data.GetDescription();
			return string.Empty;
		}
	}

	public class PlayerInventoryManager : ISaveableObject, ISaveable<PlayerInventoryManager.SaveInfo> {

		public class SaveInfo {
			public List<IdCountPair> tools;
			public List<IdCountPair> bonuses;
			public List<IdCountPair> foods;
			public List<IdCountPair> others;
			public List<IdCountPair> ingredients;
		}

		/// <summary>
		/// One list per InventoryItemType; the type decides both which store data is looked up for
		/// new ids and which added message is sent.
		/// </summary>
		public class ItemManager
		{
			InventoryItemType itemType;
			List<IItem> items;
			
			public ItemManager(List<IItem> pItems, InventoryItemType type) {
				itemType = type;
				items = pItems;
			}
			
			public ItemManager(InventoryItemType type) {
				itemType = type;
				items = new List<IItem>();
			}
			
			/// <summary>
			/// Swaps in a fresh list; it sends no messages and does not save.
			/// </summary>
			public void RemoveAll() {
				items = new List<IItem>();
			}
			
			public bool HasAnyItems() {
				return items.Count > 0;
			}
			
			/// <summary>
			/// Raises an existing item's count, or creates the item from store data for this
			/// manager's type; an id with no store data adds nothing. Either way the new total is
			/// broadcast, a type-specific added message follows for tools, food and bonuses only,
			/// and the game is saved. Example: a tool held once plus 2 broadcasts 3, then a
			/// tool-added message with 2.
			/// </summary>
			public void AddItem(string id, int count)
			{
				IItem item = GetItem(id);
				if (item != null)
				{
					item.Add(count);
				}
				else
				{
					IStoreElementData d = Res.GetStoreResourceManager().GetElement(id, itemType);
					if (d != null)
					{
						item = new InventoryObject(d, count, itemType);
						items.Add(item);
					}
				}
				MessageSender.SendPlayerInventoryItemChangedCountMessage(id, GetItemCount(id), itemType);
				switch (itemType) {
					case InventoryItemType.tool:
						MessageSender.SendToolAddedMessage(id, count);
						break;
					case InventoryItemType.food:
						MessageSender.SendFoodAddedMessage(id,count);
						break;
					case InventoryItemType.bonus:
						MessageSender.SendBonusAddedMessage(id, count);
						break;
				}
				Game.Save();
			}
			
			/// <summary>
			/// Lowers the count by one unless told otherwise and drops the item at zero: 2 minus 5
			/// clamps to 0, the item is removed and 0 is broadcast. An unknown id still broadcasts
			/// 0 and saves.
			/// </summary>
			public void RemoveItem(string id, int count = 1)
			{
				IItem item = GetItem(id);
				if (item != null)
				{
					item.Remove(count);
					if (item.GetCount() == 0)
					{
						items.Remove(item);
					}
				}
				MessageSender.SendPlayerInventoryItemChangedCountMessage(id, GetItemCount(id), itemType);
				Game.Save();
			}
			
			/// <summary>
			/// Returns 0 for an id that is not held.
			/// </summary>
			public int GetItemCount(string id)
			{
				IItem item = GetItem(id);
				if (item != null)
				{
					return item.GetCount();
				}
				return 0;
			}
			
			public bool HasItem(string id)
			{
				if (GetItemCount(id) > 0)
				{
					return true;
				}
				return false;
			}
			
			/// <summary>
			/// First item with the id, or null when none matches.
			/// </summary>
			public IItem GetItem(string id)
			{
				return items.Where(i => i.GetId() == id).FirstOrDefault();
			}
			
			/// <summary>
			/// Returns the live list, so changes made by callers affect this manager directly.
			/// </summary>
			public List<IItem> GetItems()
			{
				return items;
			}
			
			//remove tools|other|etc. with some store data type
			public void RemoveItemsOfStoreDataType(StoreDataType sdType)
			{
				// Items are collected first and removed afterwards because a List cannot be
				// modified while it is enumerated. Each item's store data is looked up again by id
				// and type. Unlike AddItem and RemoveItem, this sends no messages and does not
				// save.
				List<IItem> itemsForRemove = new List<IItem>();
				foreach (IItem item in items)
				{
					IStoreElementData data = Res.GetStoreResourceManager().GetElement(item.GetId(), itemType);
					if (data.GetStoreDataType() == sdType)
					{
						itemsForRemove.Add(item);
					}
				}
				
				foreach (IItem item in itemsForRemove)
				{
					items.Remove(item);
				}
			}
		}
		
		ItemManager toolsManager;
		ItemManager bonusesManager;
		ItemManager foodManager;
		ItemManager otherManager;
		ItemManager ingredientsManager;
		
		public PlayerInventoryManager() {
			toolsManager = new ItemManager(InventoryItemType.tool);
			bonusesManager = new ItemManager(InventoryItemType.bonus);
			foodManager = new ItemManager(InventoryItemType.food);
			otherManager = new ItemManager(InventoryItemType.other);
			ingredientsManager = new ItemManager(InventoryItemType.ingredient);
		}
		
		/// <summary>
		/// Sums counts across all tool entries: two of one tool and three of another give 5.
		/// </summary>
		public int GetTotalToolsCount()
		{
			int res = 0;
			foreach (IItem item in toolsManager.GetItems()) {
				res += item.GetCount();
			}
			return res;
		}


		/// <summary>
		/// Maps a type to its manager; any value not listed here gets null.
		/// </summary>
		ItemManager GetManager(InventoryItemType type) {
			switch (type) {
				case InventoryItemType.bonus:
					return bonusesManager;
				case InventoryItemType.food:
					return foodManager;
				case InventoryItemType.tool:
					return toolsManager;
				case InventoryItemType.other:
					return otherManager;
				case InventoryItemType.ingredient:
					return ingredientsManager;

			}

			return null;
		}
		
		public ItemManager GetToolManager() {
			return GetManager (InventoryItemType.tool);
		}
		
		public ItemManager GetBonusManager() {
			return GetManager (InventoryItemType.bonus);
		}
		
		public ItemManager GetFoodManager() {
			return GetManager (InventoryItemType.food);
		}
		
		public ItemManager GetOtherManager() {
			return GetManager (InventoryItemType.other);
		}
		
		public ItemManager GetIngredientManager() {
			return GetManager (InventoryItemType.ingredient);
		}
		
		/// <summary>
		/// Empties all five lists without sending messages or saving.
		/// </summary>
		public void Clear() {
			bonusesManager.RemoveAll();
			foodManager.RemoveAll();
			toolsManager.RemoveAll();
			otherManager.RemoveAll();
			ingredientsManager.RemoveAll ();
		}

		/// <summary>
		/// Builds one id-count list per category, each in that manager's list order.
		/// </summary>
		public PlayerInventoryManager.SaveInfo GetSaveable() {
			List<IdCountPair> toolsIds = new List<IdCountPair>();
			List<IdCountPair> bonusIds = new List<IdCountPair>();
			List<IdCountPair> foodIds = new List<IdCountPair>();
			List<IdCountPair> othersIds  = new List<IdCountPair>();
			List<IdCountPair> ingredientIds = new List<IdCountPair>();

			foreach (IItem t in GetToolManager().GetItems())
			{
				if (t == null) {
					Debug.LogError("t is null");
				}

				toolsIds.Add(new IdCountPair() {
					id = t.GetId(),
					count = t.GetCount()
				});
			}
			
			foreach (IItem t in GetBonusManager().GetItems())
			{
				bonusIds.Add(new IdCountPair() {
					id = t.GetId(),
					count = t.GetCount()
				});
			}
			
			foreach (IItem t in GetFoodManager().GetItems())
			{
				foodIds.Add(new IdCountPair() {
					id = t.GetId(),
					count = t.GetCount()
				});
			}
			
			foreach (IItem t in GetOtherManager().GetItems())
			{
				othersIds.Add(new IdCountPair() {
					id = t.GetId(),
					count = t.GetCount()
				});
			}
			
			foreach (IItem t in GetIngredientManager().GetItems())
			{
				ingredientIds.Add(new IdCountPair() {
					id = t.GetId(),
					count = t.GetCount()
				});
			}
			
			SaveInfo info = new SaveInfo() {
				tools = toolsIds,
				bonuses = bonusIds,
				foods = foodIds,
				others = othersIds,
				ingredients = ingredientIds
			};
			
			return info;
		}

		public string GetSaveKey() {
			return "INVENTORY";
		}

		public void Save() {
			SaveManager.Save<PlayerInventoryManager.SaveInfo>(this);
		}

		/// <summary>
		/// When nothing is saved, the inventory is left untouched. Otherwise each id is resolved
		/// through the store manager for its category, and unresolved ids are logged and skipped,
		/// so their counts are lost. A null ingredients list is treated as empty. All five managers
		/// are replaced together, after every list has been built.
		/// </summary>
		public void Load() {
			PlayerInventoryManager.SaveInfo info = SaveManager.Load<PlayerInventoryManager.SaveInfo>(this);
			
			if (info != null) {
				List<IItem> toolItems = new List<IItem>();
				foreach (IdCountPair pair in info.tools) {
					ToolData data = Res.GetStoreResourceManager().GetToolManager().GetTool(pair.id);
					if (data != null) {
						toolItems.Add(new InventoryObject(data, pair.count, InventoryItemType.tool));
					}
					else {
						Debug.LogError ("Tool data with id: " + pair.id + " not founded");
					}
				}

				List<IItem> bonusItems = new List<IItem>();
				foreach (IdCountPair pair in info.bonuses) {
					BonusData data = Res.GetStoreResourceManager().GetBonusManager().GetBonus(pair.id);
					if (data != null) {
						bonusItems.Add(new InventoryObject(data, pair.count, InventoryItemType.bonus));
					}
					else {
						Debug.LogError ("Bonus data with id: " + pair.id + " not founded");
					}
				}
				
				List<IItem> foodItems = new List<IItem>();
				foreach (IdCountPair pair in info.foods) {
					FoodData data = Res.GetStoreResourceManager().GetFoodManager().GetFood(pair.id);
					if (data != null) {
						foodItems.Add(new InventoryObject(data, pair.count, InventoryItemType.food));
					}
					else {
						Debug.LogError ("Food data with id: " + pair.id + " not founded");
					}
				}
				
				List<IItem> otherItems = new List<IItem>();
				foreach (IdCountPair pair in info.others) {
					DifferentData data = Res.GetStoreResourceManager().GetDiffManager().GetData(pair.id);
					if (data != null) {
						otherItems.Add(new InventoryObject(data, pair.count, InventoryItemType.other));
					}
					else {
						Debug.LogError ("diff data with id: " + pair.id + " not founded " );
					}
				}

				List<IItem> ingredientsItems = new List<IItem>();

				if (info.ingredients != null) {
					foreach (IdCountPair pair in info.ingredients) {
						IngredientData data = Res.GetStoreResourceManager().GetIngredientManager().GetIngredient(pair.id);
						if (data != null) {
							ingredientsItems.Add (new InventoryObject (data, pair.count, InventoryItemType.ingredient));
						} else {
							Debug.LogError ("ingredient data with id: " + pair.id + " not founded");
						}
					}
				}

				this.bonusesManager = new ItemManager(bonusItems, InventoryItemType.bonus);
				this.toolsManager = new ItemManager(toolItems, InventoryItemType.tool);
				this.foodManager = new ItemManager(foodItems, InventoryItemType.food);
				this.otherManager = new ItemManager(otherItems, InventoryItemType.other);
				this.ingredientsManager = new ItemManager(ingredientsItems, InventoryItemType.ingredient);
			}
		}
	}
}
