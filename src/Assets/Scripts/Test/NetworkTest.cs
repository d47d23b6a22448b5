/*
 * A test-menu page that sends three requests through NetworkSystem: news, random users, and the
 * actual time, which is written to the log.
 */
namespace Veltafen
{
	using UnityEngine;
	
	public class NetworkTest : BaseTest
	{
		public override void OnGUI()
		{
			if(GUILayout.Button("Get News"))
			{
				NetworkSystem.Instance.GetNews();
			}
			
			if(GUILayout.Button("Get Random Users"))
			{
				NetworkSystem.Instance.GetRandomUsers();
			}
			
			if(GUILayout.Button("Get Actual Time"))
			{
				NetworkSystem.Instance.GetActualTime(time => Debug.Log("Actual time: " + time));
			}
		}
	}
}
