/*
 * Draws one button per quest on each GUI pass: Start for a quest not yet started, Complete for a
 * running one, and none for any other state.
 */
namespace Veltafen
{
	using UnityEngine;
	using Veltafen.Quests;
	
	public class QuestTest : BaseTest
	{
		public override void OnGUI()
		{
			QuestManager manager = Game.GetQuestManager();
			
			foreach(Quest q in manager.GetQuests())
			{
				QuestStatus status = q.GetState().GetStatus();
				
				if(status == QuestStatus.not_started && GUILayout.Button("Start " + q.GetId()))
				{
					manager.StartQuest(q.GetId());
				}
				else if(status == QuestStatus.running && GUILayout.Button("Complete " + q.GetId()))
				{
					// CompleteQuests is given this quest's type, not its id.
					manager.CompleteQuests(q.GetQuestType());
				}
			}
		}
	}
}
