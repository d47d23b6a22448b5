/*
 * Holds one gift record: the constructor stores ids and count, parses the date text, and looks up
 * the gifted item once, and the getters return those stored values.
 */
using System;
using System.Globalization;

using Veltafen.DataResources;

namespace Veltafen.Network
{
    public class GiftData
    {
        private long id;

        private long sender;
        private long receiver;
        private int count;
        private DateTime date;
        private ICollectionInfo item;

        public GiftData(long id, long sender, long receiver, int count,
                        string dateStr, string itemId)
        {
            this.id = id;
            this.sender = sender;
            this.receiver = receiver;
            this.count = count;
            // Invariant culture makes the parse independent of the device locale; unparseable text
            // throws FormatException, so no object is built.
            this.date = DateTime.Parse(dateStr, CultureInfo.InvariantCulture);
            // Needs the collection resource manager to be available at construction; GetItem
            // returns whatever this lookup gave.
            this.item = Game.GetCollectionResourceManager().GetCollectionOrElement(itemId);
        }

        public long GetId()
        {
            return this.id;
        }
        public long GetSenderId()
        {
            return sender;
        }

        public long GetReceiverId()
        {
            return receiver;
        }

        public int GetCount()
        {
            return count;
        }

        public DateTime GetDate()
        {
            return date;
        }

        public ICollectionInfo GetItem()
        {
            return item;
        }
    }
}
