/*
 * Queries running quests by their completion conditions. The private search keeps each running
 * quest that has at least one condition of the given type. The room query then casts each match's
 * last-search-room-id condition and gathers distinct room ids in quest order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Veltafen.Quests
{
	public static class QuestUtils
	{
		private static List<Quest> GetRunningQuestsWithConditionType(ConditionType ctype)
		{
			List<Quest> result = new List<Quest>();			
			foreach(Quest quest in Game.GetQuestManager().GetRunningQuests())
			{
				List<Condition> conditions = quest.GetCompleteManager().GetConditions();
				foreach(Condition cond in conditions)
				{
					if(cond.GetConditionType() == ctype)
					{
						result.Add(quest);
						// Stops at the first match, so a quest with several such conditions is
						// added only once.
						break;
					}
				}
			}
			
			return result;
		}
		
		//condition type = ConditionType.last_search_room_id
		public static List<Quest> GetRunningQuestsWithLastSearchRoomIdCondition()
		{
			return GetRunningQuestsWithConditionType(ConditionType.last_search_room_id);
		}
		
		//room ids of quests with condition type = ConditionType.last_search_room_id
		public static List<int> GetRoomIdsForQuestWithLastSearchRoomIdConditions()
		{
			List<Quest> quests = GetRunningQuestsWithLastSearchRoomIdCondition();
			List<int> roomIds = new List<int>();
			foreach(Quest quest in quests)
			{
				// The cast holds because each quest here was chosen for having this condition
				// type.
				LastSearchRoomIdCondition cond = 
					(LastSearchRoomIdCondition)quest.GetCompleteManager().GetConditionOfType(ConditionType.last_search_room_id);
				
				// Skips duplicates, so two quests on room 4 yield a single 4.
				if(!roomIds.Contains(cond.GetRoomId()))
				{
					roomIds.Add(cond.GetRoomId());
				}
			}
			
			return roomIds;
		}
	}
}
