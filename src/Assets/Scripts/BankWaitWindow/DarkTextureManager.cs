/*
 * Holds at most one reference to a clone of the dark texture prefab, created at a given position
 * and removed on demand.
 */
using UnityEngine;

namespace Veltafen {
    public class DarkTextureManager {
        private GameObject instance;

        public void Create(Vector3 position) {
            // A second Create overwrites instance, so only the newest clone stays reachable
            // through Destroy.
            instance = (GameObject)Object.Instantiate(PrefabsHolder.GetDarkTexturePrefab(), position, Quaternion.identity);
        }

        public void Destroy() {
            if (instance) {
                Object.Destroy(instance);
                instance = null;
            }
        }

        private void OnDestroy() {
            PrefabsHolder.UnloadDarkTexturePrefab();
        }
    }
}
