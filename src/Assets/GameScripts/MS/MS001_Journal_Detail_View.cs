/*
 * Pages through the records of one journal entry, showing each record's texture and text. The next
 * and previous buttons move CurrentPage within the record count and redraw through Init. The page
 * is kept in the shared ListItemTagData, so each journal list item remembers its own page between
 * selections.
 */
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;
using Veltafen.MS;

namespace Veltafen
{
	[AddComponentMenu("MS/Journal Detail View")]
	public class MSJournalDetailView : MonoBehaviour
	{
		[SerializeField]
		private SpriteBase imageTexture = null;

		[SerializeField]
		private UIListItemContainer textContainer = null;

		[SerializeField]
		private UIButton nextButton = null;

		[SerializeField]
		private UIButton prevButton = null;

		private MSJournalPanel.ListItemTagData data = null;

		public void Init(MSJournalPanel.ListItemTagData iData)
		{
			data = iData;

			// A page past the last record blanks the view instead of indexing the list, and so
			// does any page of an entry with no records (0 < 0 fails).
			if (iData.CurrentPage < iData.Entry.GetRecordsCount())
			{
				MSRecordData rd = iData.Entry.GetRecordData(iData.Entry.GetRecords()[iData.CurrentPage]);
				imageTexture.SetTex(rd.GetTexture());
				textContainer.Text = rd.GetText();
			}
			else
			{
				ResetView();
			}

			nextButton.SetValueChangedDelegate(OnNext);
			prevButton.SetValueChangedDelegate(OnPrevious);
		}

		private void OnNext(IUIObject btn)
		{
			if (data != null)
			{
				// Example: with 3 records, page 2 stays at 2 because 2 + 1 < 3 fails.
				if ((data.CurrentPage + 1) < data.Entry.GetRecordsCount())
				{
					data.CurrentPage++;
					Init(data);
				}
			}
		}

		private void OnPrevious(IUIObject btn)
		{
			if (data != null)
			{
				if ((data.CurrentPage - 1) >= 0)
				{
					data.CurrentPage--;
					Init(data);
				}
			}
		}

		public void ResetView()
		{
			imageTexture.SetTex(TexturesHolder.GetTransparentTexture());
			textContainer.Text = string.Empty;

			nextButton.SetValueChangedDelegate(null);
			prevButton.SetValueChangedDelegate(null);
		}
	}
}
