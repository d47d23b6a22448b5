/*
 * Shows one story set inside the FAMEHALL panel. The sprite switches between the set's collected
 * and not-collected textures, is refreshed when a charge event names this set, and a touch opens
 * the story collection panel for the set. DisableElement and EnableElement swap the touch handler
 * between null and OnTouch.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
    [AddComponentMenu("Game/Panels/Famehall/Element")]
    [RequireComponent(typeof(SpriteBase))]
    public class FamehallElement : MonoBehaviour
    {
        public string setId;

        private void Start()
        {
            Init();
            GetComponent<InputHandler>().RegisterAction(OnTouch);
            GetComponent<StorySetWasChargedHandler>().RegisterAction(OnStorySetWasCharged);
        }

        private void Init()
        {
            SpriteBase sprite = GetComponent<SpriteBase>();
            StoryCollectionData data = Res.GetStoryCollectionManager().GetCollection(setId);
            if (Game.GetPlayerStoryCollectionManager().IsCollectedSet(setId))
            {
                sprite.SetTex(data.GetFamehallTexturesData().GetCollectedTexture());
            }
            else
            {
                sprite.SetTex(data.GetFamehallTexturesData().GetNotCollectedTexture());
            }
        }

        private void OnStorySetWasCharged(string sid)
        {
            if(sid == setId)
            {
                Init();
            }
        }

        private void OnTouch(Vector2 pos)
        {
            // The raycast must hit an object carrying this element's name, and no
            // STORY_COLLECTION_PANEL may already be open, so one touch cannot open a second
            // collection panel on top.
            if(SceneUtils.MainCameraRaycastName(pos) == name && !Game.GetWindowState().ExistWindow("STORY_COLLECTION_PANEL"))
            {
                StoryCollectionPanel.Create(setId);
            }
        }

        public void DisableElement()
        {
            GetComponent<InputHandler>().RegisterAction(null);
        }

        public void EnableElement()
        {
            GetComponent<InputHandler>().RegisterAction(OnTouch);
        }

        public string GetSetId()
        {
            return setId;
        }
    }

}
