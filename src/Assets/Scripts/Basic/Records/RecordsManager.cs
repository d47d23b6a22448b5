using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Veltafen.DataResources;


namespace Veltafen.Data
{
    public class SaveRecordData
    {
        public List<RecordData> listRecords;

        public SaveRecordData()
        {
        }
    }

    /// <summary>
    /// Менеджер записей на локациях
    /// </summary>
    public class RecordsManager : ISaveableObject, ISaveable<SaveRecordData>
    {
        /// <summary>
        /// список рекордов
        /// </summary>
        protected List<RecordData> records;

        public RecordsManager()
        {
            records =  new List<RecordData>();
        }

        /// <summary>
        /// Загрузить данные о рекордах из памяти
        /// </summary>
        public void Load()
        {
            SaveRecordData srd = SaveManager.Load<SaveRecordData>(this);
            if (srd != null)
            {
                foreach (RecordData r in srd.listRecords)
                {
                    records.Add(r);
                }
                if (records.Count == 0)
                {
                    Debug.Log("Create RecordsManager");
                    records = new List<RecordData>();
                    
                    //создание данных о рекордах на всех локациях для текущего профиля, 
                    //если не существуют таких данных
                    foreach (Location loc in Res.GetLocationManager().GetLocations())
                    {
                        records.Add(new RecordData((long)SaveManager.CurrentProfile.ID, 
                            SaveManager.CurrentProfile.Name, loc.GetId(), 0, 0));
                    }
                    Debug.Log(records[0].GetLocationId());
                    Save();
                }
            }
        }

        /// <summary>
        /// Сохроанить данные о рекордах в память
        /// </summary>
        public void Save()
        {
            SaveManager.Save(this as ISaveable<SaveRecordData>);
        }

        /// <summary>
        /// Получить ключ для сохранения
        /// </summary>
        /// <returns>The save key.</returns>
        public string GetSaveKey()
        {
            return "PLAYER_RECORDS_KEY";
        }

        /// <summary>
        /// Получить данные для сохранения
        /// </summary>
        /// <returns>The saveable.</returns>
        public SaveRecordData GetSaveable()
        {
            SaveRecordData srd = new SaveRecordData();
            List<RecordData> copy = new List<RecordData>();
            foreach (RecordData rec in records)
            {
                copy.Add(new RecordData
                {
                    userId = rec.GetUserId(),
                    locationId = rec.GetLocationId(),
                    userName = rec.GetUserName(),
                    userAvatar = rec.GetUserAvatar(),
                    count = rec.GetCount()
                });
            }

            srd.listRecords = copy;
            return srd;
        }

        /// <summary>
        /// Получить записи на всех локациях
        /// </summary>
        /// <returns>The records.</returns>
        public List<RecordData> GetRecords()
        {
            return records;
        }

        /// <summary>
        /// Получить записи на определенной локации
        /// </summary>
        /// <returns>The records.</returns>
        /// <param name="locationId">Location identifier.</param>
        public List<RecordData> GetRecords(int locationId)
        {
            return (from r in records
                where r.GetLocationId() == locationId
                select r).ToList();
        }

        /// <summary>
        /// Получить запись на определенной локации
        /// </summary>
        /// <returns>The records1.</returns>
        /// <param name="locationId">Location identifier.</param>
        public RecordData GetRecords1(int locationId)
        {
            foreach (RecordData r in records)
            {
                if (r.GetLocationId() == locationId)
                {
                    return r;
                }
            }

            return null;
        }

        /// <summary>
        /// Добавить рекорд
        /// </summary>
        /// <param name="locationID">Location I.</param>
        /// <param name="count">Count.</param>
        public void AddRecord(int locationID, int count)
        {
            foreach (RecordData r in records)
            {
                if (r.GetLocationId() == locationID && count > r.GetCount())
                {
                    r.SetCount(count);
                }
            }
        }

        /// <summary>
        /// Добавить рекорды
        /// </summary>
        /// <param name="recs">Recs.</param>
        public void AddRecords(List<RecordData> recs)
        {
            this.records.AddRange(recs);
        }
    }
}
