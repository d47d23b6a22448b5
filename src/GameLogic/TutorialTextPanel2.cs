/*
 * Shows a tutorial text panel. Create builds it from a cached prefab at a given position, Init
 * sets the text, and Show brings the panel forward. A transition delegate then runs the callback
 * and, when DestroyWhenTap is set, adds a tap handler. Hide dismisses the panel and destroys its
 * GameObject inside the transition delegate. DestroyPanel hides every panel with a given id, and
 * DestroyAll hides them all.
 */
using System;
using UnityEngine;
using GameDataEditor;

namespace Veltafen
{
    public class TutorialTextPanel2 : MonoBehaviour
    {        
        private Data data;

        [SerializeField]
        private SpriteText sText;

        /// <summary>
        /// Shared by all instances; GetPrefab passes it by reference so LoadPrefab can fill it.
        /// </summary>
        private static GameObject prefab = null;

        public void Init(Data data)
        {
            this.data = data;

            sText.Text = data.Text;
        }

        private void OnTouch(Vector2 pos)
        {
            // Taps during a panel transition are ignored.
            if(!this.Panel().IsTransitioning)
            {
                Hide(null);
            }
        }

        public Data GetData()
        {
            return data;
        }

        public void Show(Action completeAction)
        {
            this.Panel().AddTempTransitionDelegate((p, t) =>
            {
                if (completeAction != null)
                {                    
                    completeAction();
                }
                
                // The tap handler is added inside the delegate, so no taps are handled before it
                // runs.
                if(data.DestroyWhenTap)
                    gameObject.AddComponent<InputHandler>().RegisterAction(OnTouch);

            });

            this.Panel().BringInForward();
        }

        public void Hide(Action completeAction)
        {
            this.Panel().AddTempTransitionDelegate((p, t) =>
            {
                if (completeAction != null)
                {
                    completeAction();
                }

                // The GameObject is destroyed from the delegate, after the callback has run.
                Destroy(gameObject);
            });

            this.Panel().DismissForward();
        }

        public static GameObject GetPrefab()
        {            
            Utils.LoadPrefab(ref prefab, "Panels/TutorialTextPanel2");

            return prefab;
        }

        public static GameObject Create(Data pData, Vector3 pos, Action shownAction = null)
        {
            GameObject obj = ObjectUtils.CreateGameObject(GetPrefab(), pos.x, pos.y, pos.z);
            obj.GetComponent<TutorialTextPanel2>().Init(pData);
            obj.GetComponent<TutorialTextPanel2>().Show(shownAction);

            return obj;
        }

        /// <summary>
        /// Compares GetData().PanelId, so every panel found must have been through Init. All
        /// matching panels are hidden.
        /// </summary>
        public static void DestroyPanel(int panelId)
        {
            TutorialTextPanel2[] comps = SceneUtils.FindObjectsOfType<TutorialTextPanel2>();

            foreach (TutorialTextPanel2 comp in comps)
            {
                if (comp.GetData().PanelId == panelId)
                {
                    comp.Hide(null);
                }
            }
        }

        public static void DestroyAll()
        {
            TutorialTextPanel2[] comps = SceneUtils.FindObjectsOfType<TutorialTextPanel2>();

            foreach (TutorialTextPanel2 comp in comps)
            {
                comp.Hide(null);
            }
        }

        public class Data
        {
            public string Text {get;set;}

            public int PanelId {get;set;}

            public bool DestroyWhenTap {get;set;}
        }

    }
}
