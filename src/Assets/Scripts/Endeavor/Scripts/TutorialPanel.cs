/*
 * Shows a tutorial panel whose text and silver and gold counts come from a Data object. Create
 * loads the shared prefab, instantiates it, and calls Init before Show. Init fills the labels and
 * wires the two close buttons. The large button hides the panel with the caller's CloseAction. The
 * small button grants a one-time reward, forces a quest, and then hides the panel.
 */
using System;
using UnityEngine;

namespace Veltafen
{
    [AddComponentMenu("Tutorial/Tutorial Panel")]
    [RequireComponent(typeof(UIPanel))]
    public class TutorialPanel : BasePanel<TutorialPanel.Data>
    {
        /// <summary>
        /// Static, so a single reference is shared by every panel; GetPrefab passes it by ref to
        /// Utils.LoadPanelPrefab and returns whatever it holds afterwards.
        /// </summary>
        private static GameObject prefab;

        [SerializeField]
        private UIListItemContainer textContainer;

        [SerializeField]
        private SpriteText stSilverCount;
        
        [SerializeField]
        private SpriteText stGoldCount;

        [SerializeField]
        private UIButton btnClose;

        [SerializeField]
        private UIButton btnCloseSmall;

        /// <summary>
        /// Set on the first small-close press, so further presses on this instance grant no extra
        /// gold and do not force the quest again.
        /// </summary>
        private bool rewarded;

        public override void Init(Data initData)
        {
            base.Init(initData);

            stSilverCount.Text = GetPanelData().SilverCount.ToString();
            stGoldCount.Text = GetPanelData().GoldCount.ToString();

            btnClose.SetValueChangedDelegate(OnCloseBtn);
            btnCloseSmall.SetValueChangedDelegate(OnSmallClose);
            textContainer.Text = initData.TutorialText;
        }

        public override string GetPanelName()
        {
            return "TUTORIAL_PANEL_AA";
        }

        private void OnSmallClose(IUIObject btn)
        {            
            if (rewarded)
                return;
            rewarded = true;
            Game.GetPlayerLocationsManager().UpdateLockedLocations();
            // The gold granted is a fixed 5, independent of the GoldCount shown in the panel.
            Game.GetPlayerStats().AddGold(5, false);

            Game.GetQuestManager().ForceRunQuest("Q0001");            

            // Hides with no callback, so Data.CloseAction is not run on this path.
            Hide(null);
        }

        private void OnCloseBtn(IUIObject btn)
        {
            Hide(GetPanelData().CloseAction);
        }

        public static GameObject GetPrefab()
        {
            Utils.LoadPanelPrefab(ref prefab, "TutorialPanel");

            return prefab;
        }

        public static GameObject Create(Data pdata)
        {
            GameObject obj = ObjectUtils.CreateGameObject(GetPrefab(), 0f, 120f, -30f);
            // Init runs before Show, so the texts and button delegates are set when the panel
            // appears.
            obj.GetComponent<TutorialPanel>().Init(pdata);
            obj.GetComponent<TutorialPanel>().Show(null);
            return obj;
        }

        public class Data 
        {
            public string TutorialText
            {
                get;
                set;
            }

            public int SilverCount
            {
                get;
                set;
            }

            public int GoldCount
            {
                get;
                set;
            }   

            /// <summary>
            /// Used only by the large close button; the small button hides with null instead.
            /// </summary>
            public Action<object> CloseAction
            {
                get;
                set;
            }             
        }
    }
}
