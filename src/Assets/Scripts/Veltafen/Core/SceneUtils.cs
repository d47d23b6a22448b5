/*
 * Static scene helpers: typed wrappers over Object.FindObjectOfType(s), and raycasts that return
 * the hit collider's name. It also converts points between the main and pinch cameras by way of
 * screen space, and checks the current scene's location type, looked up by scene id.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	public class SceneUtils
	{
		public static T FindObjectOfType<T>() where T : Object
		{
			return Object.FindObjectOfType(typeof(T)) as T;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			// Each found object is cast with as into a result array of the same length.
			Object[] objects = Object.FindObjectsOfType(typeof(T));
			T[] result = new T[objects.Length];
			for (int i = 0; i < objects.Length; i++)
			{
				result[i] = objects[i] as T;
			}
			return result;
		}

		// name of the front object under the screen point, on the layers the main camera shows (all but "Pinch"); empty if none
		public static string MainCameraRaycastName(Vector2 pos)
		{
			return RaycastName(Camera.main, pos, ~(1 << LayerMask.NameToLayer("Pinch")));
		}

		// the same for the pinch (zoomed room) camera and its "Pinch" layer
		public static string PinchCameraRaycastName(Vector2 pos)
		{
			return RaycastName(PinchCamera.GetSingleton(false).GetComponent<Camera>(), pos, 1 << LayerMask.NameToLayer("Pinch"));
		}

		private static string RaycastName(Camera camera, Vector2 pos, int layerMask)
		{
			RaycastHit hit;
			// The ray has unlimited length, and only the nearest hit's collider name is returned.
			if (Physics.Raycast(camera.ScreenPointToRay(pos), out hit, Mathf.Infinity, layerMask))
			{
				return hit.collider.name;
			}
			return string.Empty;
		}

		public static Vector3 FromPinchPointToDefaultPoint(Vector3 point)
		{
			// The screen z from WorldToScreenPoint is the point's depth in front of the pinch
			// camera. ScreenToWorldPoint then reuses it as depth in front of the main camera.
			return Camera.main.ScreenToWorldPoint(PinchCamera.GetSingleton(false).GetComponent<Camera>().WorldToScreenPoint(point));
		}

		public static Vector3 FromDefaultToPinchPoint(Vector3 point)
		{
			return PinchCamera.GetSingleton(false).GetComponent<Camera>().ScreenToWorldPoint(Camera.main.WorldToScreenPoint(point));
		}

		public static bool IsMap()
		{
			// The map is the location whose type is Menu.
			return GetLocationType() == LocationType.Menu;
		}

		public static bool IsHallway()
		{
			return GetLocationType() == LocationType.hallway;
		}

		public static bool IsSearchRoom()
		{
			return GetLocationType() == LocationType.search;
		}

		private static LocationType GetLocationType()
		{
			return Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId());
		}
	}
}
