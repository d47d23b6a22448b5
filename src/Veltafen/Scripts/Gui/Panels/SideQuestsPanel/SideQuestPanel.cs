/*
 * Tab panel that lists the player's running side quests and shows details for the selected one.
 * Update keeps calling Init with the quest manager's running side quests until the panel is
 * initialized. Init adds one row with a SideQuestListItem per quest, selects the first row and
 * fills the detail view. On each selection change the panel reads the row's quest and looks up its
 * journal entry for the name, description, texture and hint.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Quests;
using UnityEngine;

namespace Veltafen
{
	[AddComponentMenu("Quests/Side Quests Panel")]
	public class SideQuestPanel : Singleton<SideQuestPanel>, ITabPanel<SideQuestPanel.Data>
	{
		private bool initialized;

		public GameObject listItem;

		public UIScrollList list;

		public SpriteText detailQuestName;

		public UIListItemContainer detailQuestDescription;

		public SpriteBase detailTexture;

		[SerializeField] private SpriteText questHint;

        void Update()
        {
            // Polled every frame: when there are no quests Init only resets the panel and returns
            // before setting initialized, so it tries again on the next frame.
            if (!IsInitialized())
            {
                Init(new Data
                    {
                        Quests = Game.GetQuestManager().GetRunningSideQuests()
                    });
            }
        }

		public void Init(Data data)
		{
			Debug.Log(data.GetTotalCount());
			if (data.GetTotalCount() == 0)
			{
				ResetPanel();
				return;
			}
			foreach (Quest quest in data.Quests)
			{
				// Manual quests are only logged; they still get a row like any other quest.
				if (quest.GetQuestType() == QuestType.manual)
				{
					Debug.Log("here is manual quest: " + quest.GetQuestType());
				}
				IUIListObject listObject = list.CreateItem(listItem);
				listObject.gameObject.AddComponent<SideQuestListItem>().Init(new SideQuestListItem.Data
					{
						Quest = quest
					});
			}
			list.ScrollToItem(1, 1f);
			list.SetValueChangedDelegate(new EZValueChangedDelegate(OnSelectionChanged));
			questHint.Text = string.Empty;
			initialized = true;
			// Rows were created from a non-empty quest list, so the first row is selected and
			// shown without waiting for a selection event.
			if (list.Count > 0)
			{
				list.SetSelectedItem(0);
				UpdateDetailViewWithListItem(list.GetItem(0));
				list.ScrollToItem(list.GetItem(0), 1);
			}
		}
		
		public bool IsInitialized()
		{
			return initialized;
		}
		
		public void ResetPanel()
		{
			Debug.Log("ResetPanel");
			list.ClearList(true);
			ObjectUtils.SetEmptySpriteTexts(detailQuestName);
			detailQuestDescription.Text = " ";
			detailTexture.SetTex(TexturesHolder.GetTransparentTexture());
		}

		private void UpdateDetailViewWithListItem(IUIListObject listItem)
		{            
			SideQuestListItem.Data listItemData = listItem.gameObject.GetComponent<SideQuestListItem>().GetData();
			JournalEntryData journalEntryData = Res.GetQuestInfoResourceManager().GetJournalEntry(listItemData.Quest.GetData().GetJournalEntry().GetId());
			detailQuestName.Text = journalEntryData.GetName();
			detailQuestDescription.Text = journalEntryData.GetText();
			detailTexture.SetTex(journalEntryData.GetTexture());
			// Quests of type side_find_collection_element get their texture scaled to 0.7; every
			// other type is reset to full scale, since the same sprite is reused across
			// selections.
			if (listItemData.Quest.GetData().GetQuestType() == QuestType.side_find_collection_element)
			{
				detailTexture.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
			} else
			{
				detailTexture.transform.localScale = Vector3.one;
			}
			questHint.Text = listItemData.Quest.GetData().GetHint();
		}
		
		/// <summary>
		/// Same steps as UpdateDetailViewWithListItem, applied to the selected row; nothing changes
		/// when the list has no selection.
		/// </summary>
		private void OnSelectionChanged(IUIObject btn)
		{
			if (list.SelectedItem != null)
			{
				SideQuestListItem.Data listItemData = list.SelectedItem.gameObject.GetComponent<SideQuestListItem>().GetData();
				JournalEntryData journalEntryData = Res.GetQuestInfoResourceManager().GetJournalEntry(listItemData.Quest.GetData().GetJournalEntry().GetId());
				detailQuestName.Text = journalEntryData.GetName();
				detailQuestDescription.Text = journalEntryData.GetText();
				detailTexture.SetTex(journalEntryData.GetTexture());
				if (listItemData.Quest.GetData().GetQuestType() == QuestType.side_find_collection_element)
				{
					detailTexture.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
				} else
				{
					detailTexture.transform.localScale = Vector3.one;
				}
				questHint.Text = listItemData.Quest.GetData().GetHint();
			}
		}
		
		private void OnDestroy()
		{
			Debug.Log("OnDestroy SideQuestPanel");
			listItem = null;
			list = null;
			detailQuestName = null;
			detailQuestDescription = null;
			detailTexture = null;
			questHint = null;
		}
		
		public class Data
		{
			public List<Quest> Quests { get; set; }

			/// <summary>
			/// A null quest list counts as zero, which sends Init down the reset path.
			/// </summary>
			public int GetTotalCount()
			{
				var count = 0;
                if (Quests != null)
                {
                    count = Quests.Count;
				}
				return count;
			}

		}
	}
}
