/*
 * Keeps the player's mini-story journal as a list of entries. Each entry holds one story id and
 * the record ids unlocked so far, in the order they were added. AddEntryRecord is the write path:
 * it creates the entry on first use or appends to it, and then saves at once. Load rebuilds the
 * list from the SaveManager data stored under this object's key, and GetSaveable turns the list
 * back into plain SaveInfo lists. A record's text and texture are looked up in the journal
 * resources by story id and record id only when they are asked for.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen.MS
{
	public class MSJournalManager : ISaveableObject, ISaveable<MSJournalManager.SaveData>
	{
		private List<MSJournalEntry> entries = null;

		public MSJournalManager()
		{
			entries = new List<MSJournalEntry>();
		}

		public List<MSJournalEntry> GetEntries()
		{
			return entries;
		}

		public MSJournalEntry GetEntry(string msid)
		{
			foreach (MSJournalEntry entry in entries)
			{
				if (entry.GetMSId() == msid)
					return entry;
			}

			return null;
		}

		public bool ContainsEntry(string msid)
		{
			foreach (MSJournalEntry entry in entries)
			{
				if (entry.GetMSId() == msid)
					return true;
			}

			return false;
		}

		public void AddEntryRecord(string msid, string recid)
		{
			if (ContainsEntry(msid))
			{
				// AddRecord does not check for repeats, so adding the same record id twice gives
				// two pages.
				GetEntry(msid).AddRecord(recid);
			}
			else
			{
				entries.Add(new MSJournalEntry(msid, recid));
			}

			Save();
		}

		/// <summary>
		/// Reset itself does not save.
		/// </summary>
		public void Reset()
		{
			entries = new List<MSJournalEntry>();
		}

		//save system

		public class SaveInfo
		{
			public string msId;
			public List<string> recs;
		}

		public class SaveData
		{
			public List<SaveInfo> infos;
		}

		public SaveData GetSaveable()
		{
			List<SaveInfo> infos = new List<SaveInfo>();
			if (entries != null)
			{
				foreach (MSJournalEntry entry in entries)
				{
					// The saved record list is the entry's own list object, not a copy.
					infos.Add(new SaveInfo()
					{
						msId = entry.GetMSId(),
						recs = entry.GetRecords()
					});
				}
			}

			return new SaveData()
			{
				infos = infos
			};
		}

		public void Save()
		{
			SaveManager.Save<SaveData>(this);
		}

		public void Load()
		{
			SaveData d = SaveManager.Load<SaveData>(this);
			// Old entries are dropped even when nothing was saved, so missing data loads as an
			// empty journal.
			entries = new List<MSJournalEntry>();
			if (d != null)
			{
				if (d.infos != null)
				{
					foreach (SaveInfo info in d.infos)
					{
						entries.Add(new MSJournalEntry(info.msId, info.recs));
					}
				}
			}
		}

		public string GetSaveKey()
		{

			return "MS_JOURNAL_MANAGER";
		}
	}

	public class MSJournalEntry
	{
		private string msId = string.Empty;

		private List<string> recIds = new List<string>();

		public MSJournalEntry(string msId)
		{
			this.msId = msId;
			this.recIds = new List<string>();
		}

		public MSJournalEntry(string msId, string recId)
		{
			this.msId = msId;
			this.recIds = new List<string>() { recId };
		}

		public MSJournalEntry(string msId, List<string> recIds)
		{
			this.msId = msId;
			// A list that comes from save data is kept as given and may be null; AddRecord and
			// GetRecordsCount both allow for that.
			this.recIds = recIds;
		}

		public void AddRecord(string recid)
		{
			if (recIds == null)
				recIds = new List<string>();

			recIds.Add(recid);
		}

		public List<string> GetRecords()
		{
			return recIds;
		}

		public string GetMSId()
		{
			return msId;
		}

		public MSJournalEntryData GetEntryData()
		{
			return Res.GetMSJournalResourceManager().GetEntry(msId);
		}

		public MSRecordData GetRecordData(string recId)
		{
			return Res.GetMSJournalResourceManager().GetEntry(msId).GetRecord(recId);
		}

		public List<MSRecordData> GetRecordDatas()
		{
			List<MSRecordData> recs = new List<MSRecordData>();
			MSJournalEntryData entryD = GetEntryData();
			foreach (string id in recIds)
			{
				recs.Add(entryD.GetRecord(id));
			}
			return recs;
		}

		public int GetRecordsCount()
		{
			if (recIds == null)
				return 0;

			return recIds.Count;
		}
	}
}
