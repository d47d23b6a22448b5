using UnityEngine;

namespace Veltafen
{
	// the light that shows over a tool button when the player has searched a while without using a tool (1 - magnifier, 2 - dynamite)
	[AddComponentMenu("Search/Tool Light")]
	public class ToolLight : MonoBehaviour
	{
		private static GameObject prefab;
		
		private int lightId;
		
		public void Init(int lightId)
		{
			this.lightId = lightId;
			
			this.gameObject.layer = LayerMask.NameToLayer("Pinch");
		}
		
		public int GetLightId()
		{
			return this.lightId;
		}
		
		public static GameObject GetPrefab()
		{
			Utils.LoadPrefab(ref prefab, "Prefabs/ToolLight");
			
			return prefab;
		}
		
		public static bool ExistLight(int lightId)
		{
			foreach (ToolLight light in SceneUtils.FindObjectsOfType<ToolLight>())
			{
				if (light.GetLightId() == lightId)
				{
					return true;
				}
			}
			
			return false;
		}
	}
}
