/*
 * Keeps the map's planks and doors in step with the locations the player has opened. An opened
 * location shows its plank and hides its door, and a closed one does the reverse. Both arrays are
 * refreshed on Start and again on every room state change. The change's arguments are not used;
 * every plank and door is checked again instead.
 */
using UnityEngine;
using Veltafen;

namespace Veltafen {
    [AddComponentMenu("Game/Map/Plank Manager")]
    [RequireComponent(typeof(RoomStateChangedHandler))]
    public class MapPlanksManager : Singleton<MapPlanksManager> {
    	
    	[SerializeField] private MapPlank[] planks;
    	
    	[SerializeField] private MapDoor[] doors;
    	
    	void Start () {
    		UpdatePlanks();
	    	UpdateDoors();
    		GetComponent<RoomStateChangedHandler>().RegisterAction(OnRoomStateChanged);
    	}
    	
    	private void UpdatePlanks() {
    		for (int i = 0; i < planks.Length; i++) {
    			bool isOpened = Game.GetPlayerLocationsManager().IsOpened(planks[i].GetLocationId());
    			if (isOpened) {
    				planks[i].Show();
    			}
    			else {
    				planks[i].Hide();
    			}
    		}    		
    	}
    	
    	private void UpdateDoors () {
    		for (int i = 0; i < doors.Length; i++) {
    			bool isOpened = Game.GetPlayerLocationsManager().IsOpened(doors[i].GetLocationId());
    			if (isOpened) {
    				doors[i].Hide();
    			}
    			else {
    				doors[i].Show();
    			}
    		}    		
    	}
    	
    	private void OnRoomStateChanged (int locationId, bool isOpened) {
	    	UpdatePlanks();
	    	UpdateDoors();
    	}
   }
}
