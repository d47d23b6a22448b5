/*
 * Builds the journal screen on its first Update. It creates one scroll-list item per journal
 * entry, each tagged with a ListItemTagData that starts at page 0, then selects the first item and
 * scrolls to it. Choosing an item hands that item's tag data to the detail view. An empty journal
 * blanks the view.
 */
using UnityEngine;
using System.Collections;
using Veltafen;
using Veltafen.DataResources;
using Veltafen.MS;
using System.Collections.Generic;

namespace Veltafen
{
	[AddComponentMenu("MS/Journal Panel")]
	public class MSJournalPanel : MonoBehaviour
	{
		public class ListItemTagData
		{
			public MSJournalEntry Entry { get; set; }

			public int CurrentPage { get; set; }
		}

		[SerializeField]
		private UIScrollList msList = null;

		[SerializeField]
		private GameObject msListItemPrefab = null;

		[SerializeField]
		private MSJournalDetailView detailView = null;


		/// <summary>
		/// Init is put off until the first Update, and this flag makes sure it runs only once per
		/// panel.
		/// </summary>
		private bool initialized = false;

		private void Init()
		{
			List<MSJournalEntry> entries = Game.GetMSJournalManager().GetEntries();
			//setup list
			for (int i = 0; i < entries.Count; i++)
			{
				ListItemTagData data = new ListItemTagData()
				{
					Entry = entries[i],
					CurrentPage = 0
				};

				IUIListObject go = msList.CreateItem(msListItemPrefab);
				go.Data = data;
				go.Text = entries[i].GetEntryData().GetName();
			}
			msList.SetValueChangedDelegate(OnSelectionChanged);


			if (msList.Count > 0)
			{
				msList.DidSelect(msList.GetItem(0));
				msList.ScrollToItem(0, 1f);
			}
			if (entries.Count == 0)
				detailView.ResetView();

		}

		private IEnumerator CorScroll()
		{
			yield return new WaitForSeconds(0.2f);
			if (msList.Count > 0)
				msList.ScrollToItem(msList.GetItem(0), 0.2f);
		}

		private void OnSelectionChanged(IUIObject obj)
		{
			if (msList.SelectedItem != null)
			{
				// The same tag object is handed over each time, so page changes made in the detail
				// view stay with this item.
				ListItemTagData data = (ListItemTagData)msList.SelectedItem.Data;
				detailView.Init(data);
			}
		}

		private void Update()
		{
			if (!initialized)
			{
				initialized = true;
				Init();
			}

		}

		private void OnDestroy()
		{
			Debug.Log("OnDestroy MSJournalPanel");
			msList = null;
			msListItemPrefab = null;
			detailView = null;
		}

	}
}
