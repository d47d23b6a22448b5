/*
 * A test-menu page that adds 100 gold or 1000 silver to the player's stats on each press.
 */
namespace Veltafen
{
	using UnityEngine;
	
	public class StoreTest : BaseTest
	{
		public override void OnGUI()
		{
			if(GUILayout.Button("+ 100 Gold"))
			{
				Game.GetPlayerStats().AddGold(100);
			}
			
			if(GUILayout.Button("+ 1000 Silver"))
			{
				Game.GetPlayerStats().AddSilver(1000);
			}
		}
	}
}
