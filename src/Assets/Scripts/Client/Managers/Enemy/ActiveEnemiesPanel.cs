/*
 * Keeps one scrollable list of active enemies that persists across scene loads, with one icon for
 * each enemy and room pair. Each icon is built from the enemy's list prefab and gets an
 * EnemyMapIcon holding the enemy data and room id. Removal searches the list for a matching enemy
 * id and room id, and selecting an item asks its icon to show its info.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen {
    public class ActiveEnemiesPanel : Singleton<ActiveEnemiesPanel> {
        [SerializeField]
        private UIScrollList scrollList;

        /// <summary>
        /// Static, so it outlives scene loads: the first instance to wake sets it and survives, and
        /// every later copy destroys itself in Awake.
        /// </summary>
        private static bool created = false;

        void Awake() {            
            if (!created) {
                created = true;
                DontDestroyOnLoad(gameObject);   
                scrollList.SetValueChangedDelegate(OnSelected);             
            } else {
                Destroy(gameObject);
                return;
            }            
        }		
		
		public void RemoveAllEnemies() {
			scrollList.ClearList(true);
		}
		
        public void AddEnemyIcon(ActiveEnemy ae) {
            // An enemy id unknown to the resource manager is ignored, so no icon is added for it.
            EnemyData enemy = Res.GetNpcResourceManager().GetEnemy(ae.EnemyId);
            if (enemy != null) {
                GameObject obj = enemy.GetListIconPrefab();
                IUIListObject listObj = scrollList.CreateItem(obj);
                listObj.gameObject.AddComponent<EnemyMapIcon>().Init(enemy, ae.RoomId);
                scrollList.ScrollToItem(scrollList.GetItem(0), 1f);
            }
        }

        public void RemoveEnemy(string enemyId, int roomId) {
            IUIListObject foundedItem = null;
            // Only the first icon matching both room id and enemy id is removed; with no match the
            // list is left unchanged.
            for (int i = 0; i < scrollList.Count; i++) {
                IUIListObject listObject = scrollList.GetItem(i);
                EnemyMapIcon emi = listObject.gameObject.GetComponent<EnemyMapIcon>();
                if (emi.GetRoomId() == roomId 
                    && emi.GetData().GetId() == enemyId
                ) {
                    foundedItem = listObject;
                    break;
                }
            }

            if (foundedItem != null) {
                scrollList.RemoveItem(foundedItem, true);
            }
        }

        void OnSelected(IUIObject list) {
            if (scrollList.SelectedItem != null) {
                scrollList.SelectedItem.gameObject.GetComponent<EnemyMapIcon>().ShowInfo();
            } 
        }
    }
} // namespace end
