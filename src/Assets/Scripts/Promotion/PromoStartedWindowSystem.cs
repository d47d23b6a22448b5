/*
 * Opens and closes the promo started window. showStartedWindow may first add a ZenvaRo.InputSystem
 * object, then instantiates the StartedWindow prefab under this system and initializes its
 * AbstractPromoStartedWindow with the storage. hideStartedWindow destroys both and needs
 * showStartedWindow to have run first.
 */
using UnityEngine;
using UnityEngine.Events;

namespace MIVIZA.Promo
{
    public abstract class AbstractPromoStartedWindow : MonoBehaviour
    {
        public abstract void Init(PromoStorage storage);

        public abstract void Refresh();

        /// <summary>
        /// Unity calls this after a scene loads, so the window does not outlive the scene change
        /// its own play button starts.
        /// </summary>
        private void OnLevelWasLoaded()
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    public class PromoStartedWindowSystem : PromoSystem
    {
        private AbstractPromoStartedWindow startedWindow;
        private GameObject inputSystem;

        public PromoStartedWindowSystem()
        {
        }

        public override void Init(UnityAction<bool> callback)
        {
            callback.Invoke(true);
        }

        public void showStartedWindow()
        {
            // storage.Settings must be a PromoData, or the as-cast gives null and this throws;
            // PromoData returns true here.
            if ((storage.Settings as PromoData).EnableZenvaRo)
            {
                inputSystem = new GameObject("ModuleUI");
                inputSystem.AddComponent<ZenvaRo.InputSystem>();
                inputSystem.transform.parent = this.gameObject.transform;
            }

            GameObject window = GameObject.Instantiate(Resources.Load("MIVIZA/Promotion/Prefabs/StartedWindow") as GameObject) as GameObject;
            window.transform.SetParent(this.gameObject.transform);
            if (window != null)
            {
                startedWindow = window.GetComponent<AbstractPromoStartedWindow>();
				startedWindow.Init(storage);
            }
        }

        public void hideStartedWindow()
        {
            GameObject.Destroy(startedWindow.gameObject);
            GameObject.Destroy(inputSystem);
        }
    }
}
