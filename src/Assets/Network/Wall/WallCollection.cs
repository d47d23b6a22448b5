/*
 * Keeps one wall in memory as an id plus a list of entries that callers can append messages to,
 * remove by message id, and query or mark completed by entry id. The list given to the constructor
 * is stored and returned by GetEntries as the same object, so callers share it. Every lookup is a
 * linear scan.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Veltafen.Network
{
    public class Wall
    {
        private long wallId;
        private List<IWallEntry> entries;

        public Wall(long wallId, List<IWallEntry> entries)
        {
            this.wallId = wallId;
            this.entries = entries;
        }

        public long GetId()
        {
            return this.wallId;
        }

        /// <summary>
        /// Wraps the id and text in a Message, stamps the entry with this wall's id, appends it and
        /// returns the new entry.
        /// </summary>
        public IWallEntry AddEntry(long sender, long msgId, string text, string sender_name, int sender_level, int sender_avatar)
        {
            IWallEntry we = new MessageWallEntry(this.wallId, sender, new Message(msgId, text), sender_name, sender_level, sender_avatar);
            entries.Add(we);
            return we;
        }

        public void Print()
        {
        }

        public List<IWallEntry> GetEntries()
        {
            return this.entries;
        }

        public void RemoveEntry(long msgId)
        {

            // Matches are gathered first and removed in a second pass, because removing from a
            // list during foreach throws; every entry with that message id is removed.
            List<IWallEntry> temp = new List<IWallEntry>();
            foreach (IWallEntry entry in entries)
            {
                if (entry.GetMessage().GetId() == msgId)
                {
                    temp.Add(entry);
                }
            }

            foreach (IWallEntry entry in temp)
            {
                entries.Remove(entry);
            }
        }

        public void SetCompletedStatus(long entryId)
        {
            foreach (IWallEntry entry in entries)
            {
                if (entry.GetEntryId() == entryId)
                {
                    entry.SetCompletedStatus();
                }
            }
        }

        public int GetStatus(long entryId)
        {
            foreach (IWallEntry entry in entries)
            {
                if (entry.GetEntryId() == entryId)
                {
                    return entry.GetStatus();
                }
            }
            // 0 means no entry has this id; only the first match is read, while SetCompletedStatus
            // marks every match.
            return 0;
        }
    }
}
