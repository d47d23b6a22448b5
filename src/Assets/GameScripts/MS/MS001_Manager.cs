/*
 * Singleton that owns the mini-story quests and saves their stages under its own key; GetQuests
 * lists only MS001. Other code reads or moves a story's stage by its id. It can also queue dialog
 * panels through ShowNote, ShowMind and ShowExpSilverReward, which wait out an optional delay and
 * any open window before creating the panel. Each time a hallway scene loads, it asks MS001 to
 * Verify its stage conditions.
 */
using Veltafen;
using Veltafen.MS;
using Veltafen.DataResources;
using System.Collections.Generic;
using System.Collections;

namespace Veltafen
{
	public class MSManager : Singleton<MSManager>, ISaveableObject, ISaveable<MSManager.SaveData>
	{
		public const string MS001 = "MS001";

		private Veltafen.MS.MS001_QUEST ms001 = new Veltafen.MS.MS001_QUEST();

		private static bool created = false;


		public Veltafen.MS.MS001_QUEST GetMS001()
		{
			return ms001;
		}


		/// <summary>
		/// Stage lookup, reset and save all go through this array, while Load matches MS001 by id
		/// on its own.
		/// </summary>
		private MS_BASE[] GetQuests()
		{
			return new MS_BASE[] { ms001 };
		}


		public int GetStage(string msId)
		{
			foreach (MS_BASE ms in GetQuests())
			{
				if (ms.GetMSId() == msId)
				{
					return ms.GetStage();
				}
			}
			// An unknown id logs an error and reads as stage 0, the same as a story that has not
			// started.
			UnityEngine.Debug.LogError("mini story with id: " + msId + " not founded");

			return 0;
		}

		/// <summary>
		/// Unknown ids are ignored without a log; saving happens inside MS_BASE.SetStage.
		/// </summary>
		public void SetStage(string msid, int stage)
		{
			foreach (MS_BASE ms in GetQuests())
			{
				if (ms.GetMSId() == msid)
				{
					ms.SetStage(stage);
				}
			}
		}

		private void Awake()
		{
			// The static flag lets the first instance persist across scene loads, and every later
			// instance destroys its own GameObject at once.
			if (!created)
			{
				created = true;

				DontDestroyOnLoad(gameObject);
			}
			else
			{
				Destroy(gameObject);
				return;
			}
		}

		public void ShowNote(NotePanel.Data d, float delay = 0)
		{
			StartCoroutine(CorShowNote(d, delay));
		}

		private IEnumerator CorShowNote(NotePanel.Data d, float delay)
		{
			// A delay of 0 skips the wait. While a window is open, the panel is created only after
			// polling every 0.2 s finds no window open.
			if (delay != 0)
				yield return new UnityEngine.WaitForSeconds(delay);

			if (!Game.GetWindowState().ExistWindows())
			{
				NotePanel.Create(d);
			}
			else
			{
				do
				{
					yield return new UnityEngine.WaitForSeconds(0.2f);
				}
				while (Game.GetWindowState().ExistWindows());
				NotePanel.Create(d);
			}
		}

		public void ShowMind(MSPlayerMindPanel.Data d, float delay = 0)
		{
			StartCoroutine(CorShowMind(d, delay));
		}

		private IEnumerator CorShowMind(MSPlayerMindPanel.Data d, float delay)
		{
			if (delay != 0)
				yield return new UnityEngine.WaitForSeconds(delay);

			if (!Game.GetWindowState().ExistWindows())
			{
				MSPlayerMindPanel.Create(d);
			}
			else
			{
				do
				{
					yield return new UnityEngine.WaitForSeconds(0.2f);
				}
				while (Game.GetWindowState().ExistWindows());
				MSPlayerMindPanel.Create(d);
			}
		}

		public void ShowExpSilverReward(ExpSilverRewardPanel.Data d, float delay = 0)
		{
			StartCoroutine(CorShowExpSilverReward(d, delay));
		}

		private IEnumerator CorShowExpSilverReward(ExpSilverRewardPanel.Data d, float delay)
		{
			if (delay != 0)
				yield return new UnityEngine.WaitForSeconds(delay);

			if (!Game.GetWindowState().ExistWindows())
			{
				ExpSilverRewardPanel.Create(d);
			}
			else
			{
				do
				{
					yield return new UnityEngine.WaitForSeconds(0.2f);
				}
				while (Game.GetWindowState().ExistWindows());
				ExpSilverRewardPanel.Create(d);
			}
		}

		void OnLevelWasLoaded(int lvl)
		{
			// Each check guards against the scene manager or location data not being there yet.
			if (Singleton<SceneManager>.GetSingleton() != null && Res.GetLocationManager() != null && Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) == LocationType.hallway)
			{
				UnityEngine.MonoBehaviour.print("verifications of mini story");
				ms001.Verify();
			}
		}

		public void ResetQuests()
		{
			foreach (MS_BASE ms in GetQuests())
			{
				ms.Reset();
			}

			Game.GetMSJournalManager().Reset();

			// The stages and the journal are reset without saving, so this one Game.Save call
			// writes them.
			Game.Save();
		}


		public class SaveData
		{
			public List<MSSaveData> saveDataList;
		}

		public SaveData GetSaveable()
		{
			List<MSSaveData> mssds = new List<MSSaveData>();
			foreach (MS_BASE mssd in GetQuests())
			{
				mssds.Add(mssd.GetSaveData());
			}

			return new SaveData()
			{
				saveDataList = mssds
			};
		}

		public void Save()
		{
			SaveManager.Save<SaveData>(this);
		}

		public void Load()
		{
			SaveData d = SaveManager.Load<SaveData>(this);
			if (d != null)
			{
				if (d.saveDataList != null)
				{
					foreach (MSSaveData ssd in d.saveDataList)
					{
						// Entries for other ids are skipped, and a story with no saved entry keeps
						// its current stage.
						if (ssd.msid == MS001)
							ms001.SetFromSaveData(ssd);
						
					}
				}
			}
		}

		public string GetSaveKey()
		{
			return "MS_QUEST_MANAGER";
		}
	}
}
