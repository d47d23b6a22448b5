/*
 * Map door holding an Inspector-set location id; its visibility goes through the required
 * SpriteBase.
 */
using UnityEngine;

[AddComponentMenu("Game/Map/Door")]
[RequireComponent(typeof(SpriteBase))]
public class MapDoor : MonoBehaviour {

	/// <summary>
	/// Exposed only through GetLocationId.
	/// </summary>
	[SerializeField] private int dependentLocationId;
	
	public int GetLocationId() {
		return dependentLocationId;
	}
	
	public void Hide() {
		GetComponent<SpriteBase>().Hide(true);
	}
	
	public void Show() {
		GetComponent<SpriteBase>().Hide(false);
	}
}
