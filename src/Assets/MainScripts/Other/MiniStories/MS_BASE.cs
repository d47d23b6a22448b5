/*
 * Base for a mini-story: it holds the stage number and leaves the id, condition checks, tags and
 * save data to subclasses. SetStage logs and saves through the MSManager singleton, while Reset
 * and SetFromSaveData change the stage without saving.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.MS
{
	public abstract class MS_BASE
	{
		private int stage = 0;

		public abstract void Verify();

		public abstract string GetMSId();


		public int GetStage()
		{
			return stage;
		}

		public void SetStage(int s)
		{
			stage = s;

			Debug.Log("stage for quest: " + GetMSId() + " equal to: " + stage);
			if (Singleton<MSManager>.GetSingleton() != null)
				Singleton<MSManager>.GetSingleton().Save();
		}

		public void SetFromSaveData(MSSaveData sd)
		{
			// Missing save data restarts the story at stage 0 with no tags.
			if (sd != null)
			{
				stage = sd.stage;
				SetFromTagsList(sd.tags);
			}
			else
			{
				stage = 0;
				SetFromTagsList(new List<MSQuestTagData>());
			}
		}

		public void Reset()
		{
			stage = 0;
		}

		public abstract List<MSQuestTagData> GetTagsList();

		public abstract void SetFromTagsList(List<MSQuestTagData> tags);

		public abstract MSSaveData GetSaveData();
	}

	public class MSQuestTagData
	{
		public string name;
		public int value;
	}

	public class MSSaveData
	{
		public string msid;

		public int stage;

		public List<MSQuestTagData> tags;
	}
}
