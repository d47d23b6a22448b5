/*
 * Drives the MS001 mini-story as a chain of numbered stages. Verify handles stages 0, 2, 6 and 9
 * by checking player level, scene or the last room search result. Stages 4 and 7 move on only
 * through the public MeetPatientOnStage4 and KillEnemyOnStage7. Each step shows dialog panels
 * through MSManager, and their close actions add journal records and finally call SetStage, which
 * saves.
 */
using Veltafen;
using Veltafen.DataResources;
using System.Collections.Generic;

namespace Veltafen.MS
{
	public class MS001_QUEST : MS_BASE
	{
		public override string GetMSId()
		{
			return MSManager.MS001;
		}

		public override void Verify()
		{
			// At any other stage Verify does nothing.
			if (GetStage() == 0)
			{
				CompleteStage0();
			}
			else if (GetStage() == 2)
			{
				CompleteStage2();
			}
			else if (GetStage() == 6)
			{
				CompleteStage6();
			}
			else if (GetStage() == 9)
			{
				CompleteStage9();
			}

		}

		private void CompleteStage0()
		{
			// Stage 0 needs player level 7 or more and scene id 2; unlike the later steps it does
			// not check the location type itself.
			if (Game.GetPlayerStats().GetLevel() >= 7 && Singleton<SceneManager>.GetSingleton().GetSceneId() == 2)
			{

				MSPlayerMindPanel.Data d1 = new MSPlayerMindPanel.Data();
				d1.Text = Localization.GetText("MS001_1");
				d1.CloseAction = delegate(object t1)
				{
					Game.GetMSJournalManager().AddEntryRecord(MSManager.MS001, "MS001_REC_1");

					NotePanel.Data d2 = new NotePanel.Data();
					d2.Text = Localization.GetText("MS001_2");
					d2.CloseAction = delegate(object t2)
					{

						Game.GetMSJournalManager().AddEntryRecord(MSManager.MS001, "MS001_REC_2");

						MSPlayerMindPanel.Data d3 = new MSPlayerMindPanel.Data();
						d3.Text = Localization.GetText("MS001_3");
						d3.CloseAction = delegate(object t3)
						{
							// Stage 1 is set only after this last thought closes, so until then
							// Verify still finds stage 0 and can show the chain again, adding its
							// records again.
							Game.GetMSJournalManager().AddEntryRecord(MSManager.MS001, "MS001_REC_3");

							//complete
							SetStage(1);
						};

						Singleton<MSManager>.GetSingleton().ShowMind(d3);
					};
					Singleton<MSManager>.GetSingleton().ShowNote(d2);
				};
				Singleton<MSManager>.GetSingleton().ShowMind(d1, 1f);
			}
		}

		private void CompleteStage2()
		{
			// Example: a successful search of room 9 followed by a hallway scene takes stage 2
			// through two panels to stage 4; a failed search or another room leaves it at 2.
			if (Game.GetGameState().GetLastSearchRoomId() == 9 &&
				Game.GetGameState().GetLastSearchResultStatus() == SearchResultStatus.success &&
				Singleton<SceneManager>.GetSingleton() != null)
			{
				if (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) == LocationType.hallway)
				{
					NotePanel.Data d1 = new NotePanel.Data();
					d1.Text = Localization.GetText("MS001_5");

					d1.CloseAction = delegate(object t1)
					{
						Game.GetMSJournalManager().AddEntryRecord(MSManager.MS001, "MS001_REC_5");

						MSPlayerMindPanel.Data d2 = new MSPlayerMindPanel.Data();
						d2.Text = Localization.GetText("MS001_6");

						d2.CloseAction = delegate(object t2)
						{
							Game.GetMSJournalManager().AddEntryRecord(MSManager.MS001, "MS001_REC_6");

							SetStage(4);
						};

						Singleton<MSManager>.GetSingleton().ShowMind(d2);
					};

					Singleton<MSManager>.GetSingleton().ShowNote(d1, 1f);
				}
			}
		}

		public void MeetPatientOnStage4()
		{
			// Acts only at stage 4 in a hallway; otherwise the call does nothing.
			if (GetStage() == 4 && Singleton<SceneManager>.GetSingleton() != null)
			{
				if (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) == LocationType.hallway)
				{
					MSPlayerMindPanel.Data d1 = new MSPlayerMindPanel.Data();
					d1.Text = Localization.GetText("MS001_7");

					d1.CloseAction = delegate(object t1)
					{
						Game.GetMSJournalManager().AddEntryRecord(MSManager.MS001, "MS001_REC_7");

						SetStage(5);
					};

					Singleton<MSManager>.GetSingleton().ShowMind(d1, 1f);
				}
			}
		}

		private void CompleteStage6()
		{
			if (Game.GetGameState().GetLastSearchRoomId() == 14 &&
				Game.GetGameState().GetLastSearchResultStatus() == SearchResultStatus.success &&
				Singleton<SceneManager>.GetSingleton() != null)
			{
				if (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) == LocationType.hallway)
				{
					MSPlayerMindPanel.Data d1 = new MSPlayerMindPanel.Data();
					d1.Text = Localization.GetText("MS001_9");

					d1.CloseAction = delegate(object t1)
					{
						Game.GetMSJournalManager().AddEntryRecord(MSManager.MS001, "MS001_REC_9");

						SetStage(7);
					};

					Singleton<MSManager>.GetSingleton().ShowMind(d1, 1f);
				}
			}

		}
		private void CompleteStage9()
		{
			int roomid = Game.GetGameState().GetLastSearchRoomId();
			SearchResultStatus searchStatus = Game.GetGameState().GetLastSearchResultStatus();

			// A successful search of either room 14 or room 6 completes the last step.
			if (roomid == 14 || roomid == 6)
			{
				if (searchStatus == SearchResultStatus.success && Singleton<SceneManager>.GetSingleton() != null)
				{
					int id = Singleton<SceneManager>.GetSingleton().GetSceneId();
					LocationType type = Res.GetLocationManager().GetLocationType(id);
					if (type == LocationType.hallway)
					{
						ExpSilverRewardPanel.Data d = new ExpSilverRewardPanel.Data();
						d.Text = Localization.GetText("MS001_REWARD");
						d.SilverReward = new SilverReward(10);
						d.ExpReward = new ExpReward(10);

						Singleton<MSManager>.GetSingleton().ShowExpSilverReward(d, 1f);

						// The stage moves to 10 at once, before the reward panel appears after its
						// one-second delay; the reward panel has no close action.
						SetStage(10);
					}
				}
			}

		}
		public void KillEnemyOnStage7()
		{
			// Acts only at stage 7 in a hallway; otherwise the call does nothing.
			if (GetStage() == 7 && Singleton<SceneManager>.GetSingleton() != null)
			{
				if (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) == LocationType.hallway)
				{
					MSPlayerMindPanel.Data d1 = new MSPlayerMindPanel.Data();
					d1.Text = Localization.GetText("MS001_10");

					d1.CloseAction = delegate(object t1)
					{
						Game.GetMSJournalManager().AddEntryRecord(MSManager.MS001, "MS001_REC_10");

						SetStage(8);
					};

					Singleton<MSManager>.GetSingleton().ShowMind(d1, 1f);
				}
			}
		}


		/// <summary>
		/// MS001 keeps no tags: it saves an empty list and ignores any list that is loaded.
		/// </summary>
		public override List<MSQuestTagData> GetTagsList()
		{
			return new List<MSQuestTagData>();
		}

		public override void SetFromTagsList(List<MSQuestTagData> tags)
		{
		}


		public override MSSaveData GetSaveData()
		{
			return new MSSaveData()
			{
				msid = GetMSId(),
				stage = GetStage(),
				tags = GetTagsList()
			};
		}
	}

}
