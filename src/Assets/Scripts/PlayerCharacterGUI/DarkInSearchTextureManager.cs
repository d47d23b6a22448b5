/*
 * Backdrop component that picks its prefab by the current scene's location type: search locations
 * get the red perspective prefab tinted light grey at 0.9 alpha, and other locations get the dark
 * texture prefab.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen {
    public class DarkInSearchTextureManager : MonoBehaviour {
        private GameObject instance;

        public void Create(Vector3 position) {

            if (DataResources.Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId())
                == DataResources.LocationType.search) {
                instance = ObjectUtils.CreateGameObject(PrefabsHolder.GetRedPerspectivePrefab(), position);
                instance.GetComponentInChildren<Sprite>().gameObject.GetComponent<Renderer>().
                    material.SetColor("_Color",new Color(0.70f,0.70f,0.70f,0.90f));
            }
            else {
                instance = (GameObject)Instantiate(PrefabsHolder.GetDarkTexturePrefab(), position, Quaternion.identity);
            }

        }

        public void Destroy() {
            if (instance) {
                // Destroy(instance) resolves to UnityEngine.Object.Destroy, not this method,
                // because it passes an argument.
                Destroy(instance);
                instance = null;
            }
        }

        private void OnDestroy() {
            // Both prefabs are unloaded, whichever one Create used.
            PrefabsHolder.UnloadDarkTexturePrefab();
            PrefabsHolder.UnloadRedPerspectivePrefab();
        }
    }
}
