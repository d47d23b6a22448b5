/*
 * Wraps a list of TopData entries and answers lookups by location, or by location plus user, with
 * linear scans that stop at the first match. SetTop is the write path: it raises the count of an
 * existing entry for that user and location, but only when the new count is larger. Otherwise it
 * appends a new entry built from the current player's stats. The list is the one handed to the
 * constructor, so added entries also appear for any other holder of that list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using Veltafen.DataResources;

namespace Veltafen
{
    public class TopDataManager
    {
        // field
        private List<TopData> tops;

        public TopDataManager(List<TopData> tops)
        {
            this.tops = new List<TopData>();
            this.tops = tops;
        }

        /// <summary>
        /// True as soon as any entry has the location, whichever user it belongs to.
        /// </summary>
        public bool ExistTopForLocation(int location_id)
        {
            foreach (TopData t in tops)
            {
                if (t.GetLocationId() == location_id)
                {
                    return true;
                }
            }

            return false;
        }

        public bool ExistTopForLocationAndUserId(int location_id, long userId)
        {
            foreach (TopData t in tops)
            {
                if (t.GetLocationId() == location_id && t.GetUserId() == userId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first entry for the location in list order, which may belong to any user;
        /// returns null if there is none.
        /// </summary>
        public TopData GetTopForLocation(int location_id)
        {
            foreach (TopData t in tops)
            {
                if (t.GetLocationId() == location_id)
                {
                    return t;
                }
            }

            return null;
        }

        public TopData GetTopForLocationAndUserId(int location_id, long userId)
        {
            foreach (TopData t in tops)
            {
                if (t.GetLocationId() == location_id && t.GetUserId() == userId)
                {
                    return t;
                }
            }

            return null;
        }

        /// <summary>
        /// Example: with a stored count of 50, a call with 70 makes it 70 and a call with 40 leaves
        /// it unchanged. When no entry exists, the new one takes name, level and avatar from
        /// Game.GetPlayerStats(), userId from the argument, and 1000 as its position.
        /// </summary>
        public void SetTop(long userId, int location_id, int count)
        {
            // The existence check and the fetch below scan the same list with the same condition,
            // so both find the same first matching entry.
            if (ExistTopForLocationAndUserId(location_id, userId))
            {
                Debug.Log("Set Top 1");
                TopData topData = GetTopForLocationAndUserId(location_id, userId);
                if (topData.GetUserCount() < count)
                {
                    topData.SetUserCount(count);
                    topData.WriteRecord();
                }
            }
            else
            {
                Debug.Log("Set Top 2");
                TopData topData = new TopData(userId, location_id,
                    Game.GetPlayerStats().GetName(), Game.GetPlayerStats().GetLevel(),
                    Game.GetPlayerStats().GetAvatar(), count, 1000);
                tops.Add(topData);
                topData.WriteRecord();
            }
        }

        public override string ToString()
        {
            // Each entry is followed by a newline, so the text ends with one whenever the list is
            // non-empty.
            string str = "Top Manager. Data: ";
            foreach (TopData t in tops)
            {
                str += t.ToString() + System.Environment.NewLine;
            }

            return str;
        }
    }
}
