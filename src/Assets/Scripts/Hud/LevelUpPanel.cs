/*
 * Create spawns and shows the level-up panel with no init data. Init builds the level line from
 * the localized level_up_text template with the player's current level for %level%, shows the gold
 * setting, and makes OK hide the panel. OnDestroy clears references and unloads the prefab.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen {
    // the new level the player reached and the gold it gave (GameController.OnPlayerStatsChanged has given it)
    [AddComponentMenu("Objects/Level Up Panel")]
    public class LevelUpPanel : BasePanel<object> {
        [SerializeField]
        private SpriteText levelText;
        [SerializeField]
        private SpriteText goldText;
        [SerializeField]
        private UIButton okButton;

        public override string GetPanelName() {
            return "LEVEL_UP_PANEL";
        }

        public override void Init(object initData) {
            base.Init(initData);
            levelText.Text = TextUtils.ReplaceVar(Localization.GetText("level_up_text"), "%level%", Game.GetPlayerStats().GetLevel().ToString());
            // The gold shown is the fixed setting, not a value tied to the level reached.
            goldText.Text = Settings.GoldForLevel.ToString();
            okButton.SetValueChangedDelegate(delegate(IUIObject b) {
                Hide(null);
            });
        }

        public static void Create() {
            GameObject nObj = ObjectUtils.CreateGameObject(PrefabsHolder.GetLevelUpPanelPrefab(), 0, 120, -30);
            // Null, because Init reads everything it needs from Game, Settings and Localization.
            nObj.GetComponent<LevelUpPanel>().Init(null);
            nObj.GetComponent<LevelUpPanel>().Show(null);
        }

        private void OnDestroy() {
            levelText = null;
            goldText = null;
            okButton = null;

            PrefabsHolder.UnloadLevelUpPanelPrefab();
        }
    }
}
