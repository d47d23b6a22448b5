/*
 * Builds an in-memory leaderboard of per-location records from default entries and each profile's
 * saved records. The constructor seeds one default entry per location. addProfileData then merges
 * a profile's records, replacing a location's best entry when the profile's count is higher. It
 * also keeps each profile's own list for getUserRecords.
 */
using System.Collections.Generic;
using UnityEngine;
using Veltafen.Data;

namespace Veltafen.SaveSystem
{
    public class RecordsLocalServer
    {

        /// <summary>
        /// Every entry that was a best at some point, newest improvements first; entries displaced
        /// in topRecord stay here.
        /// </summary>
        private List<TopData> baseTop;

        /// <summary>
        /// Current best entry per location id, keyed 0 to 15 and 100 after construction.
        /// </summary>
        private Dictionary<int,TopData> topRecord;

        private Dictionary<int, List<TopData>> userTopDict;



        private Dictionary<int, List<RecordData>> baseRecord;

        public RecordsLocalServer() {
            baseTop = new List<TopData>();
            topRecord = new Dictionary<int, TopData>();
            userTopDict = new Dictionary<int, List<TopData>>();
            baseRecord = new Dictionary<int, List<RecordData>>();
            AddDefaultTop();
            
        }

        public void AddDefaultTop() {
            List<RecordData> defRecords = new List<RecordData>();
            // Locations 0 through 15, plus 100 below, each get a default record with count 50.
            for (int locationId = 0; locationId < 16; locationId++)
            {
                        defRecords.Add(new RecordData()
                        {
                            userId = -100,
                            locationId = locationId,
                            userName = "default",
                            count = 50
                        });

            }

            defRecords.Add(new RecordData()
            {
                userId = -100,
                locationId = 100,
                userName = "default",
                count = 50
            });

            foreach (RecordData record in defRecords)
            {
                TopData top = new TopData(record.GetUserId(), record.GetLocationId(), record.GetUserName(), 1000, record.GetUserAvatar(), record.GetCount(),1);
                baseTop.Add(top);
                topRecord.Add(record.GetLocationId(), top);
            }
        }

        public void addProfileData(SaveSystem.Profile profile)
        {
            SaveRecordData records = profile.LoadData<SaveRecordData>("PLAYER_RECORDS_KEY");
            // Profiles without saved records get no userTopDict entry, so getUserRecords returns a
            // new empty list for them.
            if (records == null) return;
            List<RecordData> localRecords = records.listRecords;
            // Passing the same profile id twice throws on these Add calls.
            baseRecord.Add(profile.ID, localRecords);
            userTopDict.Add(profile.ID, new List<TopData>());
            foreach (RecordData record in localRecords)
            {
                TopData top = new TopData(profile.ID, record.GetLocationId(), record.GetUserName(), 1, record.GetUserAvatar(), record.GetCount(),10);
                // Record location ids must be among those seeded in AddDefaultTop, or the indexer
                // throws; a count must beat the current best strictly, e.g. 51 replaces the
                // default 50 but 50 does not.
                if (topRecord[record.GetLocationId()].GetUserCount() < record.GetCount()) {
                    baseTop.Insert(0, top);
                    topRecord[record.GetLocationId()] = top;
                }
                userTopDict[profile.ID].Add(top);
            }
         }




        public List<TopData> getAllRecords() { return baseTop; }

        public List<TopData> getUserRecords(int ProfileID) {
            if (userTopDict.ContainsKey(ProfileID)) return userTopDict[ProfileID];
            return new List<TopData>();
        }
        public void RefreshServer() { 
        
        }
    }
}
