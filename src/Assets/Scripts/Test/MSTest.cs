/*
 * A test-menu page that moves MS001 one stage forward and then verifies it, or resets the quests
 * through MSManager.
 */
namespace Veltafen
{
	using UnityEngine;
	
	public class MSTest : BaseTest
	{
		public override void OnGUI()
		{
			MSManager manager = Game.GetMSManager();
			
			if(GUILayout.Button("MS001 Next Stage"))
			{
				manager.SetStage(MSManager.MS001, manager.GetStage(MSManager.MS001) + 1);
				manager.GetMS001().Verify();
			}
			
			if(GUILayout.Button("MS001 Reset"))
			{
				manager.ResetQuests();
			}
		}
	}
}
