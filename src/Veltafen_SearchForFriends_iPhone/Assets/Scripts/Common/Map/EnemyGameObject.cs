/*
 * Represents one enemy placed in a room on the map. Init must run first: it stores the enemy data
 * and room id, makes the object's name unique, and subscribes to touches. A touch opens the
 * kill-enemy panel with the enemy's weapon data. CreateArrow places a tap arrow for one specific
 * enemy id while a given quest is running.
 */
using Veltafen;
using UnityEngine;
using System;
using System.Collections;
using Veltafen.DataResources;
using Veltafen.Quests;

namespace Veltafen {
    public class EnemyGameObject : MonoBehaviour, IEnemyIcon {
        private EnemyData data;
        private int roomId;

        public void Init(EnemyData enemy, int RoomId) {           
            // Appending a GUID keeps names unique, because OnTouch recognises this object by
            // comparing raycast hit names with its name.
            name += Guid.NewGuid().ToString();
            this.data = enemy;
            this.roomId = RoomId;
            GetComponent<InputHandler>().RegisterAction(OnTouch);
            StartCoroutine(CorSound());
        }
        
        private IEnumerator CorSound() {
        	yield return new WaitForSeconds(UnityEngine.Random.value*2f);
        	if (Singleton<SoundManager>.GetSingleton()) {
			}
        }
        
        public EnemyData GetData() {
        	return data;
        }
        
        public int GetRoomId() {
        	return roomId;
        }
        
        public void CreateArrow() {
        	Debug.Log(data.GetId());
        	// Any arrow with this id is destroyed first, so repeated calls do not stack arrows.
        	ManualArrow.DestroyArrow(666);
        	if (data.GetId() == "E0001") {
	        	
				Quest q = Game.GetQuestManager().GetQuest("MQ0004");
				if (q.IsRunning()) {
					ManualArrow.ManualArrowData manualArrowData = new ManualArrow.ManualArrowData {
						NeedDestroy = false, 
						MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,																								
						Type = ManualArrow.ArrowType.Tap,
						ArrowId = 666
					};
					ManualArrow.Create(manualArrowData, new Vector3(40f, 400f, -0.2f), transform);
					// The arrow just created is found by type and moved onto this enemy's layer.
					SceneUtils.FindObjectOfType<ManualArrow>().gameObject.layer = gameObject.layer;
				}
			}
        }
        
        void OnTouch (Vector2 position) {
            // The panel opens only when the pinch camera hits this object, no window is open, and
            // the main camera hits nothing, so anything in front of the enemy on the main camera
            // blocks the touch.
            if (SceneUtils.PinchCameraRaycastName(position) == name 
                && !Game.GetWindowState().ExistWindows()
                && string.IsNullOrEmpty(SceneUtils.MainCameraRaycastName(position))
                ) {
                    EnemyManager.CreateKillEnemyPanel(
                        GetData(), 
                        (Res.GetStoreResourceManager().GetDiffManager().GetData(GetData().GetWeaponId()) as WeaponData), 
                        GetRoomId() 
                    );
            }
        }
    }
} // namespace end
