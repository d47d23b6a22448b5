/*
 * A debug button that adds 0.26 progress to location 9 per click.
 */
using UnityEngine;

namespace Veltafen
{
	public class Test_RoomExp : MonoBehaviour 
	{
		void OnGUI()
		{
			if( GUI.Button(new Rect(10, 10, 200, 40), "Add room exp") )
			{
				Game.GetPlayerLocationsManager().AddProgress(9, 0.26f);
			}
		}
	}
}
