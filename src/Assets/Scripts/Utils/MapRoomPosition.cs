/*
 * Marks a map room's position with an id, drawn as a red sphere in the editor.
 */
using UnityEngine;

public class MapRoomPosition : MonoBehaviour 
{
	[SerializeField]
	private int roomId = 0;
	
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position, 6);
	}
	
	public int GetRoomId()
	{
		return roomId;
	}
}
