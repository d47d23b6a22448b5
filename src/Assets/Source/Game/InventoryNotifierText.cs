/*
 * Shows a timed inventory notification text. InitWithTime stores an id and a lifetime, and Update
 * adds up frame time until that lifetime has passed. It then removes the entry from the
 * InventoryNotifier by that id, if the notifier exists, and fades the object to transparent before
 * destroying it.
 */
using UnityEngine;

namespace Veltafen
{
    [RequireComponent(typeof(SpriteText), typeof(TranslateAnimatable))]
    public class InventoryNotifierText : MonoBehaviour
    {
        float lifeTime;
        float timer;
        bool started;
        string objId;

        public void InitWithTime(string oId, float t)
        {
            objId = oId;
            lifeTime = t;
            timer = 0;
            started = true;
        }

        void Update()
        {
            if (started)
            {
                timer += Time.deltaTime;
                if (timer >= lifeTime)
                {
                    // Cleared first, so later frames during the 0.1 second fade-out neither repeat
                    // the removal nor restart the fade.
                    started = false;
                    if (Singleton<InventoryNotifier>.GetSingleton(false))
                    {
                        Singleton<InventoryNotifier>.GetSingleton(false).RemoveTextWithId(TextId);
                    }
                    DeleteSelf();
                }
            }
        }

        public string TextId
        {
            get { return objId; }
        }

        public void DeleteSelf()
        {
            Color c = GetComponent<Renderer>().material.GetColor("_Color");
            GetComponent<ColorAnimatable>().Animate(c, new Color(0f, 0f, 0f, 0f), 0.1f, () =>
            {
                Destroy(gameObject);
            });
        }
    }
}
