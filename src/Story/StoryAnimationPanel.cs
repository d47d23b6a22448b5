/*
 * Plays a frame animation for a story collection in a popup panel, then closes itself. Create
 * spawns the panel prefab, looks up the collection by set id, and calls Init and then Show. Show
 * registers the window and adds a dark backdrop. Once the bring-in transition ends, a coroutine
 * waits half a second and starts the animation. When the animation finishes, another coroutine
 * waits one second, and Hide dismisses the panel, removes the window and backdrop, calls the hide
 * action given at creation and destroys the panel object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Veltafen
{
    [System.Serializable]
    public class StoryAnimationData
    {
        public string setId;
        public Texture2D[] textures;
        public int framerate;
    }

    public class StoryAnimationPanel : Singleton<StoryAnimationPanel>, IPanel, IHudPanel<Veltafen.DataResources.StoryCollectionData>
    {
        public const string PANEL_NAME = "STORY_ANIMATION_PANEL";

        public StoryAnimationData[] storyAnimationDataArray;
        public AnimatedTexture texture;

        private Veltafen.DataResources.StoryCollectionData data;

        private System.Action<object> hideAction;

        /// <summary>
        /// Linear search by set id that returns null when nothing matches. The inspector array
        /// needs an entry for every set this panel is opened with.
        /// </summary>
        private StoryAnimationData GetData(string setId)
        {
            foreach (StoryAnimationData d in storyAnimationDataArray)
            {
                if (d.setId == setId)
                    return d;
            }
            
            return null;
        }

        public void Init(Veltafen.DataResources.StoryCollectionData initData)
        {
            this.data = initData;

            StoryAnimationData animData = GetData(initData.GetId());
            // Shows the first frame as a still image until the animation starts. The matching
            // entry must exist and hold at least one texture.
            texture.Init(animData.textures[0]);
        }

        public void Init(Veltafen.DataResources.StoryCollectionData initData, System.Action<object> hideAction)
        {
            this.Init(initData);
            this.hideAction = hideAction;
        }

        public void Show(System.Action completeAction)
        {
            Game.GetWindowState().AddWindow(PANEL_NAME);
            // The backdrop is placed one unit further along z than the panel.
            dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1f));

            this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase panel, EZTransition trans)
            {
                if (completeAction != null)
                    completeAction();

                StartCoroutine(CorProcess());
            });
            this.Panel().BringInForward();
        }

        private IEnumerator CorProcess()
        {
            yield return new WaitForSeconds(0.5f);
            StoryAnimationData animData = GetData(data.GetId());
            // Complete is the end callback, and it starts the one-second delayed close.
            texture.Animate(animData.framerate, animData.textures, Complete);
        }

        private void Complete()
        {
            StartCoroutine(CorComplete());
        }

        private IEnumerator CorComplete()
        {
            yield return new WaitForSeconds(1f);
            Hide(hideAction);
        }

        private DarkTextureManager dark = new DarkTextureManager();

        public void Hide(System.Action<object> completeAction)
        {
            this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase panel, EZTransition trans)
            {
                Game.GetWindowState().RemoveWindow(PANEL_NAME);

                dark.Destroy();

                if (completeAction != null)
                    completeAction(null);

                // The hide action runs before the panel object is destroyed, so it can still reach
                // this panel's state.
                Destroy(this.gameObject);
            });
            this.Panel().DismissForward();
        }

        public static void Create(string setId, System.Action<object> hideAction)
        {
            GameObject go = ObjectUtils.CreateGameObject(PrefabsHolder.GetStoryAnimationPanelPrefab(), 5000f, 5000f, -70f);

            Veltafen.DataResources.StoryCollectionData data = Veltafen.DataResources.Res.GetStoryCollectionManager().GetCollection(setId);
            go.GetComponent<StoryAnimationPanel>().Init(data, hideAction);
            go.GetComponent<StoryAnimationPanel>().Show(null);
        }
    }
}
