/*
 * Spawns bouncing exclamation markers at map rooms that running quests point to. CreateForQuests
 * gets distinct room ids from QuestUtils and looks up the MapRoomPosition for each. Create
 * instantiates the prefab there and starts a jump that destroys the marker when it ends. The OnGUI
 * button runs this by hand.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.Quests;

namespace Veltafen
{
	public class Exclamation : MonoBehaviour 
	{
		private static GameObject prefab = null;
		
		public static GameObject GetPrefab()
		{
			Utils.LoadPrefab(ref prefab, "Prefabs/Exclamation");
			return prefab;
		}
		
		//Creates exclamation at specified position
		public static void Create(Vector3 pos)
		{
			GameObject obj = Instantiate(GetPrefab()) as GameObject;
			obj.layer = LayerMask.NameToLayer("Pinch");
			obj.transform.position = pos;
			
			// The two arrays are paired by index. At each time percent of the 1.5 s run, the
			// marker sits at that percent of the 200-unit height; for example, at 50% (0.75 s) it
			// is 200 units up. Both arrays must have the same length.
			float[] offsetPercents = { 0, 100, 40, 30, 30, 10, 0 };
			float[] timePercents = { 0, 50, 80, 85, 80, 95, 100 };
			JumpPercentAnimatable jump = obj.AddComponent<JumpPercentAnimatable>();
			jump.Animate(200, 1.5f, offsetPercents, timePercents, null, true);
		}
		
		public static void CreateForQuests()
		{
			List<int> roomIds = QuestUtils.GetRoomIdsForQuestWithLastSearchRoomIdConditions();
			foreach(int roomId in roomIds)
			{
				MapRoomPosition room = GetMapRoomPosition(roomId);
				// Rooms with no matching MapRoomPosition in the scene are skipped.
				if(room)
				{
					Create(room.transform.position);
				}
			}
		}
		
		private static MapRoomPosition GetMapRoomPosition(int roomId)
		{
			// The first room whose id matches wins; null means none matched.
			MapRoomPosition[] rooms = SceneUtils.FindObjectsOfType<MapRoomPosition>();
			foreach(MapRoomPosition mp in rooms)
			{
				if(mp.GetRoomId() == roomId)
				{
					return mp;
				}
			}
			return null;
		}
		
		private void OnGUI()
		{
			if( GUI.Button(new Rect(220,10,100,30), "excl") )
			{
				CreateForQuests();
			}
		}
	}
}
