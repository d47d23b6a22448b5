/*
 * Holds one player's wishlist as a list of collection info items, which is stored and returned as
 * the same list object. Items can be added or removed directly or by an id string, which is
 * resolved through the game's collection resource manager. Lookups compare GetId values. The class
 * can also join item names into a readable string and reports full at five items.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;


namespace Veltafen.Network
{
    public class WishlistData
    {
        private long playerId;
        private List<ICollectionInfo> wishListItems;

        public WishlistData(long playerId, List<ICollectionInfo> items)
        {
            this.playerId = playerId;
            this.wishListItems = items;
        }

        public long GetUserId()
        {
            return playerId;
        }

        public ICollectionInfo GetItem(string id)
        {
            foreach (ICollectionInfo item in wishListItems)
            {
                // String == compares values; the first match is returned, or null if there is
                // none.
                if (item.GetId() == id)
                {
                    return item;
                }
            }
            return null;
        }

        public List<ICollectionInfo> GetItems()
        {
            return wishListItems;
        }

        public string GetFacebookRequestString()
        {
            string fStr = string.Empty;
            foreach (ICollectionInfo col in this.wishListItems)
            {
                fStr += col.GetName() + ", ";
            }

            // Each name is followed by ", ", and the last two characters are cut, so names A and B
            // give "A, B"; an empty list gives an empty string.
            if (fStr.Length > 0)
            {
                fStr = fStr.Substring(0, fStr.Length - 2);
            }

            return fStr;
        }

        public void SetItems(List<ICollectionInfo> items)
        {
            this.wishListItems = items;
        }

        public bool IsFull()
        {
            // Full means five or more items: 5 gives true, 4 gives false.
            return wishListItems.Count >= 5;
        }

        public void Add(ICollectionInfo item)
        {
            wishListItems.Add(item);
        }

        public void Add(string item)
        {
            ICollectionInfo itemInfo = Game.GetCollectionResourceManager().GetCollectionOrElement(item);

            if (itemInfo != null)
            {
                Debug.Log("element added");
                this.Add(itemInfo);
            }else
            {
                // An id that resolves to nothing is only logged, and the list stays unchanged.
                Debug.Log(" element is null " + item);
            }
        }

        public void Remove(ICollectionInfo item)
        {
            // Removes every entry whose id equals the given item's id, so the argument need not be
            // the same instance; matches are gathered first so the list is not changed while it is
            // being enumerated.
            List<ICollectionInfo> iList = new List<ICollectionInfo>();
            foreach (ICollectionInfo info in wishListItems)
            {
                if (item.GetId() == info.GetId())
                {
                    iList.Add(info);
                }
            }
            foreach (ICollectionInfo info in iList)
            {
                wishListItems.Remove(info);
            }
        }

        public void Remove(string item)
        {
            ICollectionInfo colInfo = Game.GetCollectionResourceManager().GetCollectionOrElement(item);
            if (colInfo != null)
            {
                Remove(colInfo);
            }
        }

        public bool Contains(string item)
        {
            foreach (ICollectionInfo info in wishListItems)
            {
                if (item == info.GetId())
                {
                    return true;
                }
            }
            return false;
        }
        
    }
}
