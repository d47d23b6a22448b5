/*
 * Keeps the current list of gifts by reference, so callers share it, and removes gifts by id.
 * RemoveGift first collects every gift whose id matches and then removes them in a second pass.
 * Removing while iterating forward by index would skip the element after each removal. RemoveAll
 * swaps in a fresh empty list rather than clearing the old one.
 */
using System.Collections.Generic;
namespace Veltafen.Network
{
    public class GiftManager
    {
        //список подарков
        private List<GiftData> gifts;

        public GiftManager(List<GiftData> gifts)
        {
            this.gifts = gifts;
        }

        public List<GiftData> GetGifts()
        {
            return gifts;
        }

        public void SetGifts(List<GiftData> gifts)
        {
            this.gifts = gifts;
        }

        public void RemoveGift(long id)
        {
            List<GiftData> removed = new List<GiftData>();
            for (int i = 0; i < gifts.Count; i++)
            {
                if (gifts[i].GetId() == id)
                    removed.Add(gifts[i]);
            }
            for (int i = 0; i < removed.Count; i++)
            {
                gifts.Remove(removed[i]);
            }
        }

        public void RemoveAll()
        {
            gifts = new List<GiftData>();
        }
    }
}
