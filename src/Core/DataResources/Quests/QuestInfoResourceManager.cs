/*
 * Holds the owner, journal entry and objective lists given to it and answers lookups by id.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Veltafen.DataResources
{
	public class QuestInfoResourceManager {

		private List<OwnerData> owners;
		private List<JournalEntryData> journalEntries;
		private List<ObjectiveData> objectives;

		/// <summary>
		/// The fields share the caller's List objects, so later changes to those lists show up in
		/// lookups.
		/// </summary>
		public QuestInfoResourceManager(List<OwnerData> owners, List<JournalEntryData> journalEntries, List<ObjectiveData> objectives)
		{
			this.owners = owners;
			this.journalEntries = journalEntries;
			this.objectives = objectives;
		}
		
		/// <summary>
		/// Each lookup is a linear scan: the first item with a matching id wins on duplicates, and
		/// null means not found.
		/// </summary>
		public OwnerData GetOwner(string id)
		{
			foreach (OwnerData data in owners)
			{
				if (data.GetId() == id)
					return data;
			}

			return null;
		}

		public JournalEntryData GetJournalEntry(string id)
		{
			foreach (JournalEntryData data in journalEntries)
			{
				if (data.GetId() == id)
					return data;
			}
			
			return null;
		}

		public ObjectiveData GetObjective(string id)
		{
			foreach (ObjectiveData data in objectives)
			{
				if (data.GetId() == id)
					return data;
			}
			
			return null;
		}

	}
}
