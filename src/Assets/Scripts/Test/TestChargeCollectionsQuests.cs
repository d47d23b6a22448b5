/*
 * A test-menu page that, on one press, completes quests of both charge collection types, plain
 * first and story second.
 */
namespace Veltafen
{
	using UnityEngine;
	using Veltafen.Quests;
	
	public class TestChargeCollectionsQuests : BaseTest
	{
		public override void OnGUI()
		{
			if(GUILayout.Button("Complete Charge Collection Quests"))
			{
				Game.GetQuestManager().CompleteQuests(QuestType.charge_collection);
				Game.GetQuestManager().CompleteQuests(QuestType.charge_story_collection);
			}
		}
	}
}
