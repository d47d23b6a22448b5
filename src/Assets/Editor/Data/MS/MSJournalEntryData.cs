/*
 * models one mini-story journal entry with its records; names and record texts are localization
 * keys resolved on each getter call, and each record's texture is loaded on demand into its own
 * field
 */
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.DataResources
{
	// a mini-story's journal entry and its records
	public class MSJournalEntryData
	{
		private string id;
		private string nameId;
		private List<MSRecordData> records;

		public MSJournalEntryData(string id, string nameId, List<MSRecordData> records)
		{
			this.id = id;
			this.nameId = nameId;
			this.records = records;
		}

		public string GetId() { return id; }

		public string GetName() { return Localization.GetText(nameId); }

		public MSRecordData GetRecord(string recordId)
		{
			// ordinal, case-sensitive match on the record id, first hit wins; an unknown id
			// returns null
			foreach (MSRecordData record in records)
			{
				if (record.GetId() == recordId)
				{
					return record;
				}
			}
			return null;
		}
	}

	public class MSRecordData
	{
		private string id;
		private string textId;
		private string texturePath;
		private Texture2D texture;

		public MSRecordData(string id, string textId, string texturePath)
		{
			this.id = id;
			this.textId = textId;
			this.texturePath = texturePath;
		}

		public string GetId() { return id; }

		public string GetText() { return Localization.GetText(textId); }

		/// <summary>
		/// the field starts null and is passed by ref, so whatever Utils.LoadTexture leaves in it
		/// is reused on later calls
		/// </summary>
		public Texture2D GetTexture()
		{
			Utils.LoadTexture(ref texture, texturePath);
			return texture;
		}
	}
}
