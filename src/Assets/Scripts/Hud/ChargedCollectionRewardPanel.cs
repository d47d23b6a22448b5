/*
 * Create spawns the panel prefab through ObjectUtils, fills it from the collection data looked up
 * by id, then shows it. Init writes the name, texture and one line per reward, and makes the take
 * button hide the panel. OnDestroy drops the serialized references and unloads the prefab from
 * PrefabsHolder.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen {
    // a charged collection and what charging it gave (ChargeCollectionFrame has processed the rewards)
    [AddComponentMenu("Objects/Charged Collection Reward Panel")]
    public class ChargedCollectionRewardPanel : BasePanel<CollectionData> {
        [SerializeField]
        private SpriteText collectionName;
        [SerializeField]
        private SpriteBase collectionTexture;
        [SerializeField]
        private SpriteText rewardText;
        [SerializeField]
        private UIButton takeButton;

        public override string GetPanelName() {
            return "CHARGED_COLLECTION_REWARD_PANEL";
        }

        public override void Init(CollectionData initData) {
            base.Init(initData);
            collectionName.Text = initData.GetName();
            collectionTexture.SetTex(initData.GetTexture());
            // An empty reward list leaves the reward text empty.
            string text = string.Empty;
            foreach (Reward reward in initData.GetRewards()) {
                // A reward whose type prints as T with count 3 adds "T x3" and a newline.
                text += reward.GetRewardType() + " x" + reward.GetCount() + "\n";
            }
            rewardText.Text = text;
            // The delegate runs on the button's value change and only hides the panel.
            takeButton.SetValueChangedDelegate(delegate(IUIObject b) {
                Hide(null);
            });
        }

        public static void Create(string collectionId) {
            GameObject nObj = ObjectUtils.CreateGameObject(PrefabsHolder.GetChargedCollectionRewardPanelPrefab(), 0, 120, -30);
            // Init must run before Show so the panel is filled when it appears.
            nObj.GetComponent<ChargedCollectionRewardPanel>().Init(Res.GetCollectionDataManager().GetCollectionData(collectionId));
            nObj.GetComponent<ChargedCollectionRewardPanel>().Show(null);
        }

        private void OnDestroy() {
            collectionName = null;
            collectionTexture = null;
            rewardText = null;
            takeButton = null;

            PrefabsHolder.UnloadChargedCollectionRewardPanelPrefab();
        }
    }
}
