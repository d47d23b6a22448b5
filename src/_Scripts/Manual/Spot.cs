/*
 * CreateSpot builds a GameObject carrying Spot and calls Init. Init stores the id and places the
 * object at position, with zOffset as z. If lockOutside is set, Init also parents a
 * RectColliderObject made from the same values under it. RemoveSpot later finds spots by that id.
 */
using UnityEngine;

namespace Veltafen
{
	// a tutorial spot: marks a place on the screen; with lockOutside, taps outside it are caught
	[AddComponentMenu("Manual/Spot")]
	public class Spot : MonoBehaviour
	{
		private int id;

		public int GetId()
		{
			return id;
		}

		public void Init(int id, float zOffset, Vector2 position, bool lockOutside, Vector2 size)
		{
			this.id = id;
			transform.localPosition = new Vector3(position.x, position.y, zOffset);

			if (lockOutside)
			{
				GameObject colliders = RectColliderObject.Create(new RectColliderObject.RectColliderObjectData {
					Center = position,
					Size = size,
					ZOffset = zOffset,
					Id = id
				});
				colliders.transform.parent = transform;
			}
		}

		public static GameObject CreateSpot(int id, float zOffset, Vector2 position, bool lockOutside, Vector2 size)
		{
			GameObject spot = new GameObject("Spot" + id, typeof(Spot));
			spot.GetComponent<Spot>().Init(id, zOffset, position, lockOutside, size);
			return spot;
		}

		public static void RemoveSpot(int id)
		{
			// Every spot with a matching id is destroyed, so duplicates go together.
			foreach (Spot spot in SceneUtils.FindObjectsOfType<Spot>())
			{
				if (spot.GetId() == id)
				{
					Destroy(spot.gameObject);
				}
			}
		}
	}
}
