/*
 * Forces quests in the given QuestManager into a state by id, outside their normal flow. Run and
 * complete act on every quest whose id matches and save after each one, while ResetAll resets
 * every quest without saving.
 */
using UnityEngine;



namespace Veltafen.Quests
{
    public class ManualQuestHelper
    {		
		private QuestManager manager;
		
		public ManualQuestHelper(QuestManager manager)
		{
			this.manager = manager;
		}
		
		public void RunQuestManually(string id)
		{
			foreach (Quest cur in manager.GetQuests())
			{
				if (cur.GetId() == id)
				{
					// The quest's state is cleared before its start actions run, so a rerun quest
					// starts from scratch.
					cur.GetState().Reset();
					cur.SetStatus(QuestStatus.running);
					MessageSender.SendQuestStartedMessage(cur);
					cur.GetStartActionsManager().ExecAll();
					
					Game.Save();
				}
			}
		}
		
		public void CompleteQuestManually(string id)
		{
			foreach (Quest cur in manager.GetQuests())
			{
				if (cur.GetId() == id)
				{
					cur.SetStatus(QuestStatus.completed);
					MessageSender.SendQuestCompletedMessage(cur);
					
					Game.Save();
				}
			}
		}
		
		public void ResetAll()
		{
			foreach (Quest cur in manager.GetQuests())
			{
				cur.Reset();
			}
		}
    }
}
