/*
 * Shows a popup that grants the first reward of an achievement rank, with the achievement name,
 * rank medal, reward icon and count. Create instantiates the prefab, Init fills the widgets and
 * wires the button, and Show registers the window, adds a darkening layer and brings the panel in.
 * The reward is processed at most once: on the button press or, failing that, when the component
 * is disabled, with rewardReceived guarding both paths. Hide dismisses the panel and, after the
 * transition, removes the window entry, the dark layer and the game object.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen {
    [AddComponentMenu("Achievments/Achievment Rank Reward Panel")]
    [RequireComponent(typeof(UIPanel))]
    public class AchievmentRankRewardPanel :MonoBehaviour, IPanel, IHudPanel<AchievmentRankRewardPanel.Data> {
        public class Data {
            public Veltafen.Achievments.Achievment Achievment { get; set; }
            public Veltafen.Achievments.AchievmentRankData Rank { get; set; }
        }

        public const string PANEL_NAME = "ACHIEVMENT_RANK_REWARD_PANEL";

        public const float X_POS = 0.0f;
        public const float Y_POS = 120.0f;
        public const float Z_POS = -100.0f;

        /// <summary>
        /// Set by Init; if still null, PlayerReward skips processing but still marks the reward as
        /// received.
        /// </summary>
        private Data rankData = null;

        [SerializeField]
        SpriteText rewardText = null;
        [SerializeField]
        SpriteBase rewardTexture = null;
        [SerializeField]
        SpriteText rewardCountText = null;
        [SerializeField]
        SpriteBase medalTexture = null;
        [SerializeField]
        UIButton getRewardButton = null;

        private DarkTextureManager dark = new DarkTextureManager();

        /// <summary>
        /// Set before the reward is processed, so neither OnClose nor OnDisable grants it a second
        /// time.
        /// </summary>
        private bool rewardReceived = false;

        /// <summary>
        /// Looks up the reward's icon in store data by its element id; weapon and charge rewards
        /// share the same manager, and any other type gets a transparent texture.
        /// </summary>
        private Texture2D GetRewardTexture(ElementReward r) {
            switch(r.GetRewardType()) {
                case RewardType.weapon:
                    Veltafen.DataResources.DifferentData wd = Veltafen.DataResources.Res.GetStoreResourceManager().GetDiffManager().GetData(r.GetElementId());
                    return wd.GetTexture();
                case RewardType.bonus:
                    Veltafen.DataResources.BonusData bd = Veltafen.DataResources.Res.GetStoreResourceManager().GetBonusManager().GetBonus(r.GetElementId());
                    return bd.GetTexture();
                case RewardType.charge:
                    Veltafen.DataResources.DifferentData cd = Veltafen.DataResources.Res.GetStoreResourceManager().GetDiffManager().GetData(r.GetElementId());
                    return cd.GetTexture();
                case RewardType.food:
                    Veltafen.DataResources.FoodData fd = Veltafen.DataResources.Res.GetStoreResourceManager().GetFoodManager().GetFood(r.GetElementId());
                    return fd.GetTexture();
                case RewardType.tool:
                    Veltafen.DataResources.ToolData td = Veltafen.DataResources.Res.GetStoreResourceManager().GetToolManager().GetTool(r.GetElementId());
                    return td.GetTexture();
                default:
                    return TexturesHolder.GetTransparentTexture();
            }
        }

        public void Init(Data initData) {
            rankData = initData;

            // Replaces the %name% placeholder in the localized text with the achievement name.
            rewardText.Text = TextUtils.ReplaceVar(Veltafen.DataResources.Localization.GetText("s4_achievment_reward_text"), "%name%", rankData.Achievment.Data.Name);
            medalTexture.SetTex(TexturesHolder.GetAchievmentRewardMedalTexture(rankData.Rank.Rank));
            // Only the first reward is shown and processed; Rewards must be non-empty and its
            // first item an ElementReward, or this line throws.
            ElementReward r = (ElementReward)rankData.Rank.Rewards[0];
            rewardTexture.SetTex(GetRewardTexture(r));
            // A count of 3, for example, shows as "x3".
            rewardCountText.Text = "x" + r.GetCount().ToString();
            getRewardButton.SetValueChangedDelegate(OnClose);
        }
            
        public void Show(System.Action completeAction)
        {
            Game.GetWindowState().AddWindow(PANEL_NAME);

            // The dark layer is centered one unit along z from the panel's position.
            dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1.0f));
            
            // completeAction, which may be null, runs once the bring-in transition finishes.
            this.Panel().AddTempTransitionDelegate(
                delegate(UIPanelBase p, EZTransition t) {
                    if(completeAction != null) {
                        completeAction();
                    }
                }
                );
            
            this.Panel().BringInForward();
        }
        
        public void Hide(System.Action<object> completeAction)
        {
            // Cleanup waits for the dismiss transition, so the panel animates out before its
            // object is destroyed.
            this.Panel().AddTempTransitionDelegate(
                delegate(UIPanelBase p, EZTransition t) {
                    Game.GetWindowState().RemoveWindow(PANEL_NAME);
                    
                    dark.Destroy();
                    
                    if(completeAction != null) {
                        completeAction(null);
                    }
                    
                    Destroy(gameObject);
                }
                );
            
            this.Panel().DismissForward();
        }
        
        /// <summary>
        /// Grants the reward if the panel goes away without the button being pressed, and removes
        /// the window entry in case Hide did not run.
        /// </summary>
        void OnDisable() {
            if(rewardReceived == false) {
                PlayerReward();
            }
            
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
        }
        
        private void PlayerReward() {
            rewardReceived = true;

            if(rankData != null) {
                rankData.Rank.Rewards[0].Process();
            }
        }
        
        /// <summary>
        /// Ignores further presses once the reward has been granted.
        /// </summary>
        void OnClose(IUIObject btn) {
            if(rewardReceived) {
                return;
            }
            PlayerReward();

            Hide(null);
        }

        public static void Create(Data d) {
            GameObject g = ObjectUtils.CreateGameObject(PrefabsHolder.GetAchievmentRankRewardPanelPrefab(), X_POS, Y_POS, Z_POS);
            g.GetComponent<AchievmentRankRewardPanel>().Init(d);
            g.GetComponent<AchievmentRankRewardPanel>().Show(null);
        }

        void OnDestroy() {
            rewardText = null;
            rewardTexture = null;
            rewardCountText = null;
            medalTexture = null;
            getRewardButton = null;
            dark = null;

            // Releases the prefab after this panel instance is destroyed.
            PrefabsHolder.UnloadAchievmentRankRewardPanelPrefab();
        }
    }
}
