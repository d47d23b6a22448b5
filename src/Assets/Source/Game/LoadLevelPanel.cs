/*
 * Shows a loading panel that survives the scene change, loads a level asynchronously behind it and
 * then destroys itself. Load and SimpleLoad reset the bar and mark the object persistent. They
 * also queue a one-shot delegate on the panel's bring-in transition, so loading starts only once
 * the panel is fully shown. CorLoad also announces the room change, closes all windows and unloads
 * unused assets alongside the level, while CorSimpleLoad only loads. OnDestroy releases the cached
 * panel prefab.
 */
using UnityEngine;
using System.Collections;

namespace Veltafen
{
    public class LoadLevelPanel : Singleton<LoadLevelPanel>
    {
        public UIProgressBar progress;
        [SerializeField]
        private SpriteText tipsText;

        public void Load(string level, int prevRoom, bool clear, string tipsString)
        {
            progress.Value = 0f;
            tipsText.Text = string.Empty;
            DontDestroyOnLoad(gameObject);
            GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) =>
            {
                tipsText.Text = tipsString;
                StartCoroutine(CorLoad(level, prevRoom, clear));
            });
            GetComponent<UIPanel>().BringInForward();
        }

        IEnumerator CorLoad(string level, int prevRoom, bool clear)
        {
            // Notifies listeners with the current scene id and the previous room before any
            // windows or assets are torn down.
            MessageSender.SendRoomWillBeChangedHandler(Singleton<SceneManager>.GetSingleton(false).GetSceneId(), prevRoom);
            Game.GetWindowState().RemoveAllWindows();
            AsyncOperation cleaning = Resources.UnloadUnusedAssets();
            AsyncOperation aop = Application.LoadLevelAsync(level);
            while (!aop.isDone || !cleaning.isDone)
            {
                yield return new WaitForEndOfFrame();
                // Adds the two progress values, each from 0 to 1, so the bar receives a value
                // between 0 and 2.
                progress.Value = aop.progress + cleaning.progress;
            }
            // Keeps the panel on screen one more second before removing it.
            yield return new WaitForSeconds(1f);
            Destroy(gameObject);
        }

        public void SimpleLoad(string level)
        {
            progress.Value = 0f;
            tipsText.Text = string.Empty;
            DontDestroyOnLoad(gameObject);
            GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) =>
            {
                StartCoroutine(CorSimpleLoad(level));
            });
            GetComponent<UIPanel>().BringInForward();
        }

        IEnumerator CorSimpleLoad(string level)
        {
            AsyncOperation aop = Application.LoadLevelAsync(level);
            Debug.Log(aop);
            while (!aop.isDone)
            {
                yield return new WaitForEndOfFrame();
                progress.Value = aop.progress;
            }
            yield return new WaitForSeconds(0.4f);
            Destroy(gameObject);
        }

        void OnDestroy()
        {
            progress = null;
            tipsText = null;
            PrefabsHolder.UnloadLoadLevelPanelPrefab();
        }
    }
}
