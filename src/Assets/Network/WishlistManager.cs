/*
 * Keeps wishlists keyed by user id and converts them to and from a comma-separated id string.
 * Incoming strings are split and each id is resolved through the collection resource manager,
 * dropping ids that resolve to nothing, before the user's wishlist is replaced or created. Add
 * only acts when the user's wishlist is not full under WishlistData.IsFull. GetWishlistString
 * joins item ids back with commas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Veltafen.DataResources;


namespace Veltafen.Network
{
    public class WishlistManager
    {
        private List<WishlistData> wishlists;

        public WishlistManager()
        {
            this.wishlists = new List<WishlistData>();
        }

        public bool ContainsWishlist(long userId)
        {
            foreach (WishlistData data in this.wishlists)
            {
                if (data.GetUserId() == userId)
                {
                    return true;
                }
            }
            return false;
        }

        public WishlistData GetWishlist(long userId)
        {
            foreach (WishlistData data in this.wishlists)
            {
                if (data.GetUserId() == userId)
                {
                    return data;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Updates an existing wishlist in place, so holders of that WishlistData see the new
        /// items; otherwise it creates a new wishlist.
        /// </summary>
        public void ReplaceWishlist(long userId, List<ICollectionInfo> items)
        {
            if (ContainsWishlist(userId))
            {
                GetWishlist(userId).SetItems(items);
            }
            else
            {
                this.wishlists.Add(new WishlistData(userId, items));
            }
        }

        public bool IsNotFull(long userId)
        {
            // A user with no wishlist yet counts as not full.
            if (!ContainsWishlist(userId))
            {
                return true;
            }

            if (!GetWishlist(userId).IsFull())
            {
                return true;
            }
            return false;
        }

        public bool ContainsElement(long userId, string item)
        {
            if (!ContainsWishlist(userId))
            {
                return false;
            }
            return GetWishlist(userId).Contains(item);
        }

        public void Add(long userId, string item)
        {
            if (IsNotFull(userId))
            {
                if (ContainsWishlist(userId))
                {
                    GetWishlist(userId).Add(item);
                }else
                {
                    // With no wishlist yet, the single id goes through the string overload, which
                    // creates a wishlist holding just that item if the id resolves.
                    this.ReplaceWishlist(userId, item);
                }
            }
        }

        public void Remove(long userId, string item)
        {
            if (ContainsWishlist(userId))
            {
                GetWishlist(userId).Remove(item);
            }
        }


        public void ReplaceWishlist(long userId, string wStr)
        {
            List<ICollectionInfo> colInfo = new List<ICollectionInfo>();

            // Empty pieces are dropped, so "a,,b," yields the ids a and b; pieces are not trimmed,
            // so "a, b" looks up " b".
            string[] colS = wStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in colS)
            {
                ICollectionInfo info = Game.GetCollectionResourceManager().GetCollectionOrElement(s);
                if (info != null)
                {
                    colInfo.Add(info);
                }
            }
            this.ReplaceWishlist(userId, colInfo);
        }

        public string GetWishlistString(long userId)
        {
            if (!ContainsWishlist(userId))
            {
                return string.Empty;
            }
            List<ICollectionInfo> infos = GetWishlist(userId).GetItems();
            string wStr = string.Empty;
            foreach (ICollectionInfo info in infos)
            {
                wStr += info.GetId() + ",";
            }
            if (wStr.Length > 0)
            {
                // Cuts the trailing comma: ids a and b give "a,b", the form that
                // ReplaceWishlist(long, string) reads back.
                wStr = wStr.Substring(0, wStr.Length - 1);
            }
            return wStr;
        }

    }
}
