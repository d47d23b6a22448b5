/*
 * Rebuilds a scroll list of quests each time JournalWasShown runs, storing each Quest in its
 * item's Data. The first item is selected and shown right away, and later selection changes refill
 * the entry name, text and texture from that quest's journal entry resource.
 */
using UnityEngine;
using Veltafen.Quests;
using Veltafen.DataResources;

namespace Veltafen
{
	// the journal's story tab: the entries of the story quests the player has started
	[AddComponentMenu("Quests/Journal/Story Panel")]
	public class StoryPanel : MonoBehaviour
	{
		[SerializeField]
		private UIScrollList storyList = null;

		[SerializeField]
		private GameObject storyListItemPrefab = null;

		[SerializeField]
		private SpriteText entryName = null;

		[SerializeField]
		private SpriteText entryText = null;

		[SerializeField]
		private SpriteBase entryTexture = null;

		private void JournalWasShown()
		{
			storyList.ClearList(true);
			foreach (Quest q in Game.GetQuestManager().GetQuests())
			{
				QuestType type = q.GetQuestType();
				// Quests that are not started are skipped whatever their type. Of the rest, only
				// manual, story and charge story collection quests are listed.
				if (q.GetState().GetStatus() != QuestStatus.not_started
					&& (type == QuestType.manual || type == QuestType.story || type == QuestType.charge_story_collection))
				{
					IUIListObject item = storyList.CreateItem(storyListItemPrefab);
					item.Data = q;
					item.Text = q.GetData().GetName();
				}
			}
			storyList.SetValueChangedDelegate(OnSelectionChanged);

			// With no listed quest, the entry fields keep whatever they showed last.
			if (storyList.Count > 0)
			{
				storyList.SetSelectedItem(0);
				ShowEntry((Quest)storyList.GetItem(0).Data);
			}
		}

		private void OnSelectionChanged(IUIObject obj)
		{
			if (storyList.SelectedItem != null)
			{
				ShowEntry((Quest)storyList.SelectedItem.Data);
			}
		}

		private void ShowEntry(Quest q)
		{
			// The quest data gives only the entry's id; the name, text and texture come from the
			// quest info resource manager.
			JournalEntryData entry = Res.GetQuestInfoResourceManager().GetJournalEntry(q.GetData().GetJournalEntry().GetId());
			entryName.Text = entry.GetName();
			entryText.Text = entry.GetText();
			entryTexture.SetTex(entry.GetTexture());
		}

		private void OnDestroy()
		{
			storyList = null;
			storyListItemPrefab = null;
			entryName = null;
			entryText = null;
			entryTexture = null;
		}
	}
}
