/*
 * Map plank built like the door: an Inspector-set location id, with Show and Hide toggling the
 * required SpriteBase.
 */
using UnityEngine;

[AddComponentMenu("Game/Map/Plank")]
[RequireComponent(typeof(SpriteBase))]
public class MapPlank : MonoBehaviour {
	[SerializeField] private int locationId;
	
	public void Hide() {
		GetComponent<SpriteBase>().Hide(true);
	}
		
	public void Show() {
		GetComponent<SpriteBase>().Hide(false);
	}
	
	public int GetLocationId() {
		return locationId;
	}
}
