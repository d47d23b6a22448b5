using UnityEngine;

namespace Veltafen
{
	// a room searched in its night mode is dark but for a spot of light that follows the player's finger
	[AddComponentMenu("Search/Night Spot")]
	public class NightSpot : MonoBehaviour
	{
		private void Update()
		{
			if (Input.GetMouseButton(0) && PinchCamera.GetSingleton(false))
			{
				Vector3 pos = PinchCamera.GetSingleton(false).GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
				
				this.transform.position = new Vector3(pos.x, pos.y, this.transform.position.z);
			}
		}
		
		public static GameObject Create()
		{
			GameObject spot = (GameObject)Instantiate(PrefabsHolder.GetNightSpotPrefab(), new Vector3(0, 0, -60.0f), Quaternion.identity);
			
			spot.layer = LayerMask.NameToLayer("Pinch");
			
			return spot;
		}
	}
}
