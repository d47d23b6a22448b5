/*
 * Shows a popup describing a quest: name, text, hint, rewards and target icon, with an accept
 * button and an optional show-target button. Callers use Create, which instantiates the lazily
 * loaded prefab, calls Init with a Data and then calls Show. Init fills the labels and wires both
 * buttons. Both buttons mark the quest accepted, hide the panel and run the stored CloseAction at
 * most once. OnDisable removes the panel's name from the window state.
 */
using UnityEngine;
using System;
using Veltafen;
using Veltafen.Quests;
using Veltafen.DataResources;

namespace Veltafen {
public class StartQuestPanel : BasePanel<StartQuestPanel.Data> {

    /// <summary>
    /// Values built for one quest. CloseAction is read and cleared by whichever button hides the
    /// panel, so it runs at most once.
    /// </summary>
    public class Data {
        public String QuestId { get; set; }
        public String QuestName { get; set; }
        public String QuestText { get; set; }
        public String QuestHint { get; set; }

        public int SilverRewardCount { get; set; }
        public int ExpRewardCount { get; set; }

        public Texture2D TargetIcon { get; set; }
        public Quest Quest { get; set; }

        public Action<object> CloseAction { get; set; }
    }
    #region [SerializeField]
    [SerializeField]
    private SpriteText questNameText = null;
    [SerializeField]
    private UIListItemContainer textContainer = null;
    [SerializeField]
    private SpriteText questHintText = null;
    [SerializeField]
    private SpriteText expCountText = null;
    [SerializeField]
    private SpriteText silverCountText = null;
    [SerializeField]
    private UIButton acceptButton = null;
    [SerializeField]
    private SpriteBase targetIcon = null;
    [SerializeField]
    private UIButton showTargetButton = null;
    //
    [SerializeField]
    private GameObject rewardsParent = null;
    #endregion

    public override string GetPanelName() { return "START_QUEST_PANEL"; }

    public override void Init(Data initData) {
        base.Init(initData);
        Data pd = GetPanelData();

        questNameText.Text = pd.QuestName;
        textContainer.Text = pd.QuestText;
		questHintText.Text = pd.QuestHint;
        // Applies only to level quests that have a player_level_ge condition; the required level
        // is appended to the hint. Example: hint "Reach level" with level 5 becomes "Reach level
        // 5.".
        if(GetPanelData().Quest.GetData().GetQuestType() == QuestType.level 
        && pd.Quest.GetCompleteManager().GetConditionOfType(ConditionType.player_level_ge) != null) {
            this.questHintText.Text += " " + ((PlayerLevelGECondition)pd.Quest.GetCompleteManager().GetConditionOfType(ConditionType.player_level_ge)).GetLevel() + ".";   
        }

        expCountText.Text = pd.ExpRewardCount.ToString();
        silverCountText.Text = pd.SilverRewardCount.ToString();

        //-----------------
        if(pd.TargetIcon == null) {
            this.targetIcon.SetTex(TexturesHolder.GetTransparentTexture());
        } else {
            this.targetIcon.SetTex(pd.TargetIcon);
        }

        // The delegate captures pd and initData from this Init call.
        acceptButton.SetValueChangedDelegate(delegate (IUIObject b) {
            SetQuestAccepted();
            if(pd.Quest.GetId() == "MQ0001" 
            && Game.GetManualManager().GetCurrentStep() == "ms_203") {
                Game.GetManualManager().click_on_accept_quest_button();
            }
            // The action is taken out and cleared before Hide, so it goes to Hide only and cannot
            // be read again from the data.
            Action<object> closeAction = initData.CloseAction;
            initData.CloseAction = null;
            Hide(closeAction);
        });

        InitShowTargetButton();
        // Level quests hide the rewards block entirely.
        if(GetPanelData().Quest.GetData().GetQuestType() == QuestType.level) {
            this.rewardsParent.gameObject.SetActiveRecursively(false);
        }
    }

    public void SetQuestAccepted() {
        // The guard avoids calling SetAccepted(true) again for a quest that is already accepted.
        if(!GetPanelData().Quest.GetState().IsAccepted()) {
            GetPanelData().Quest.SetAccepted(true);           
        }
    }

    //---------------------------------------------------------------------------------------------------
    public static void Create(Data d) {
        // Shows with no callback. The overload below builds the panel the same way at the same
        // position and passes showAction to Show.
        GameObject go = ObjectUtils.CreateGameObject(StartQuestPanel.GetStartQuestPanelPrefab(), 0f, 120f, -30f);
        go.GetComponent<StartQuestPanel>().Init(d);
        go.GetComponent<StartQuestPanel>().Show(null);
    }

	//---------------------------------------------------------------------------------------------------
	public static void Create(Data d,Action showAction) {
		GameObject go = ObjectUtils.CreateGameObject(StartQuestPanel.GetStartQuestPanelPrefab(), 0f, 120f, -30f);
		go.GetComponent<StartQuestPanel>().Init(d);
		go.GetComponent<StartQuestPanel>().Show(showAction);
	}

	//---------------------------------------------------------------------------------------------------
	private static GameObject startQuestPanelPrefab = null;
    public static GameObject GetStartQuestPanelPrefab() {
        // The cache field is passed by ref to Utils.LoadPanelPrefab, which can assign it before it
        // is returned.
        Utils.LoadPanelPrefab(ref StartQuestPanel.startQuestPanelPrefab, "StartQuestPanel");
        return StartQuestPanel.startQuestPanelPrefab;
    }

    //---------------------------------------------------------------------------------------------------
    void OnDisable() {
        // Unregisters from the window state by panel name whenever the panel is disabled.
        Game.GetWindowState().RemoveWindow(GetPanelName());
    }

    
    //---------------------------------------------------------------------------------------------------
    private void InitShowTargetButton() {
        QuestType qt = GetPanelData().Quest.GetData().GetQuestType();
        Data panelData = this.GetPanelData();
        // There are three cases. Quest types that QuestTargetManager accepts get a show-target
        // button. Manual quests get one only for the listed IDs. All others hide the button and
        // move the accept button to y -380 in HD builds or -440 otherwise.
        if(QuestTargetManager.GetSingleton().IsValidQuestType(qt)) {
            showTargetButton.SetValueChangedDelegate(delegate(IUIObject btn) {
                SetQuestAccepted();
                // The target is shown only after the hide finishes. The CloseAction is then run
                // once and cleared.
                this.Hide((t) => {
                    QuestTargetManager.GetSingleton().ShowTarget(this.GetPanelData().Quest);
                    if(panelData != null && panelData.CloseAction != null) {
                        panelData.CloseAction(null);
                        panelData.CloseAction = null;
                    }
                });
            });
        } else if(qt == QuestType.manual) {
			// tQuest is captured so the callback shows the target of the quest this panel was
			// built for.
			Quest tQuest = this.GetPanelData().Quest;
            if(tQuest.GetId() == "MQ0002" 
            || tQuest.GetId() == "MQ0003" 
            || tQuest.GetId() == "MQ0004" 
            || tQuest.GetId() == "MQ0005" 
            || tQuest.GetId() == "MQ0006" 
            || tQuest.GetId() == "MQ0007"
            || tQuest.GetId() == "MQ0008"
			|| tQuest.GetId() == "MQ00010"
            || this.GetPanelData().Quest.GetId() == "MQ00012") {
                showTargetButton.SetValueChangedDelegate(delegate(IUIObject b) {
                    SetQuestAccepted();
                    Hide(t => { 
                        QuestTargetManager.GetSingleton().ShowTarget(tQuest);
                        if(panelData != null && panelData.CloseAction != null) {
                            panelData.CloseAction(null);
                            panelData.CloseAction = null;
                        }
                    });
                });
            } else {
                showTargetButton.gameObject.SetActiveRecursively(false);
				if(CrSettings.EnableHDBuild) {
					acceptButton.transform.localPosition = new Vector3(0f, -380f, -0.2f);
				} else {
				    acceptButton.transform.localPosition = new Vector3(0f, -440f, -0.2f);
				}
            }

        } else {
            showTargetButton.gameObject.SetActiveRecursively(false);
            if(CrSettings.EnableHDBuild) {
                acceptButton.transform.localPosition = new Vector3(0f, -380f, -0.2f);
            } else {
                acceptButton.transform.localPosition = new Vector3(0f, -440f, -0.2f);
            }
        }
    }

    //---------------------------------------------------------------------------------------------------
    void OnDestroy() {
        this.questNameText = null;
        this.textContainer = null;
        this.questHintText = null;
        this.expCountText = null;
        this.silverCountText = null;
        this.acceptButton = null;
        this.targetIcon = null;
        this.showTargetButton = null;
        this.rewardsParent = null;
        // Clearing the static cache means the next GetStartQuestPanelPrefab call hands a null
        // field to the loader.
        StartQuestPanel.startQuestPanelPrefab = null;
    }
}
}
