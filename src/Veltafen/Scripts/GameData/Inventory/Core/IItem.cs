/*
 * Declares the inventory item contract, a generic variant that also returns its resource data, and
 * the item type enum.
 */
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen
{
    public interface IItem
    {
        InventoryItemType GetItemType();
        int GetCount();
        string GetId();
        string GetDescription();

        void Add(int count);
        void Remove(int count);
    }

    public interface IInventoryItem<T>
        : IItem
    {
        T GetResourceData();
    }

    /// <summary>
    /// none is 5, not 0, so default(InventoryItemType) is tool.
    /// </summary>
    public enum InventoryItemType
    {
        tool,
        bonus,
        food,
        other,
        ingredient,
        none,

    }
}
