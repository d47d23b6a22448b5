/*
 * Shows a reward panel with a message, silver and experience counts, and the signed amount the
 * game's bonus modifiers add to or take from each count. Create builds the panel from its prefab,
 * fills it through Init and then shows it. Init wires the take button so that its first press
 * processes both rewards and hides the panel with the caller's CloseAction. Destroying the panel
 * drops its text and button references and unloads the prefab.
 */
using System;
using UnityEngine;

namespace Veltafen {
    [AddComponentMenu("Objects/Exp Silver Reward Panel")]
    public class ExpSilverRewardPanel : BasePanel<ExpSilverRewardPanel.Data> {
        public class Data {
            public string Text {
                get;
                set;
            }

            public SilverReward SilverReward {
                get;
                set;
            }

            public ExpReward ExpReward {
                get;
                set;
            }
            public Action<object> CloseAction {
                get;
                set;
            }
        }

        [SerializeField]
        private SpriteText rewardText;
        [SerializeField]
        private UIButton takeButton;
        [SerializeField]
        private SpriteText silverText;
        [SerializeField]
        private SpriteText expText;

        public SpriteText expModText;
        public SpriteText silverModText;
        /// <summary>
        /// Set on the first take press and never reset, so each panel instance processes its
        /// rewards at most once.
        /// </summary>
        private bool taken;

        public override string GetPanelName() {
            return "EXP_SILVER_REWARD_PANEL";
        }

        public override void Init(Data initData) {
            base.Init(initData);
            rewardText.Text = GetPanelData().Text;
            silverText.Text = initData.SilverReward.GetCount().ToString();
            expText.Text = initData.ExpReward.GetCount().ToString();

            // Bonus difference is the modified value minus the base count. Example: base 100
            // modified to 120 gives 20, shown as +20 in dark green; modified to 90 gives -10,
            // shown as -10 in red.
            int expMod = GamePlay.GetExpBonusModifiedValue(initData.ExpReward.GetCount()) - initData.ExpReward.GetCount();
            int silverMod = GamePlay.GetSilverBonusModifiedValue(initData.SilverReward.GetCount()) - initData.SilverReward.GetCount();

            if (expMod != 0) {
                expModText.Text = (expMod > 0 ? "+" : "-") + (Math.Abs(expMod)).ToString();
                if (expMod > 0) {
                    expModText.SetColor(new Color(18f / 255f, 57f / 255f, 18f / 255f, 1f));
                }
                else {
                    expModText.SetColor(new Color(255f / 255f, 0f / 255f, 0f / 255f, 1f));
                }
            }
            else {
                // With no bonus difference the label is emptied and the count text is lowered 14
                // local units from wherever it currently sits.
                expModText.Text = string.Empty;
                expText.transform.localPosition = new Vector3(expText.transform.localPosition.x, expText.transform.localPosition.y - 14, expText.transform.localPosition.z);
            }

            if (silverMod != 0) {
                if (silverMod > 0) {
                    silverModText.Text = "+" + (Math.Abs(silverMod)).ToString();
                    silverModText.SetColor(new Color(18f / 255f, 57f / 255f, 18f / 255f, 1f));
                }
                else {
                    silverModText.Text = "-" + (Math.Abs(silverMod)).ToString();
                    silverModText.SetColor(new Color(255f / 255f, 0f / 255f, 0f / 255f, 1f));
                }
            }
            else {
                silverModText.Text = string.Empty;
                silverText.transform.localPosition = new Vector3(silverText.transform.localPosition.x, silverText.transform.localPosition.y - 14, silverText.transform.localPosition.z);
            }


            // The delegate reads GetPanelData at press time and skips any reward that is null.
            takeButton.SetValueChangedDelegate(delegate(IUIObject b) {
                if (taken) {
                    return;
                }
                taken = true;
                Data data = GetPanelData();
                if (data.SilverReward != null) {
                    data.SilverReward.Process();
                }
                if (data.ExpReward != null) {
                    data.ExpReward.Process();
                }
                // CloseAction is passed as given, so it is null unless the caller set it.
                Hide(data.CloseAction);
            });
        }

        public static void Create(Data d) {
            GameObject nObj = ObjectUtils.CreateGameObject(PrefabsHolder.GetExpSilverRewardPanelPrefab(), 0, 120, -30);
            // Init runs before Show so the texts and the button delegate are in place when the
            // panel appears; Show gets no callback.
            nObj.GetComponent<ExpSilverRewardPanel>().Init(d);
            nObj.GetComponent<ExpSilverRewardPanel>().Show(null);
           
        }

        private void OnDestroy()
        {
            rewardText = null;
            takeButton = null;
            silverText = null;
            expText = null;
            expModText = null;
            silverModText = null;

            // The prefab is unloaded through PrefabsHolder each time a panel instance is
            // destroyed.
            PrefabsHolder.UnloadExpSilverRewardPanelPrefab();
        }

    }
}
