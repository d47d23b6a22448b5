/*
 * Exposes an inspector-set integer id attached to a GameObject.
 */
using UnityEngine;

public class TutorialSearchObject : MonoBehaviour 
{
	[SerializeField]
	private int objectId;

	public int GetObjectId()
	{
		return objectId;
	}
}
