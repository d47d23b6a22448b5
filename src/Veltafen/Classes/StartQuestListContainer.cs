/*
 * Shows one row of the started-quest list with the quest's icon and an exclamation mark, and
 * handles a tap on it. Init stores the data, sets the icon, wires the tap delegate and removes the
 * exclamation once the quest is accepted. A tap either hands the data to the manual manager or
 * opens a StartQuestPanel. OnEnable repeats the exclamation removal for rows that are enabled
 * again later. ResetView clears the delegate and the icon.
 */
using UnityEngine;
using Veltafen.DataResources;
using Veltafen;

namespace Veltafen {
public class StartQuestListContainer : MonoBehaviour, IGameObject, IDataView<StartQuestPanel.Data> {

    #region [SerializeField]
    [SerializeField]
    private UIButton questInfoButton = null;
    [SerializeField]
    private SpriteBase questIcon = null;
    [SerializeField]
    private GameObject exclamation = null;
    #endregion

    /// <summary>
    /// Null until Init runs; OnEnable skips its check while it is null.
    /// </summary>
    private StartQuestPanel.Data data = null;

    //---------------------------------------------------------------------------------------------------
    public StartQuestPanel.Data GetData() { return this.data; }

    //---------------------------------------------------------------------------------------------------
    public void Init(StartQuestPanel.Data data) {
        this.data = data;
        //---------------------------------------
        if(data.TargetIcon == null) {
            Debug.LogError("target icon for quest: " + data.QuestId + " is null ");
            this.questIcon.SetTex(TexturesHolder.GetTransparentTexture());
        } else {
            this.questIcon.SetTex(data.TargetIcon);
        }
        //---------------------------------------
        questInfoButton.SetValueChangedDelegate(delegate(IUIObject b) {
            print("Current quest id:  " + data.Quest.GetId());
            print("Current manual step: " + Game.GetManualManager().GetCurrentStep());
			if(data.Quest.GetId() == "MQ0001" && Game.GetManualManager().GetCurrentStep() == "ms_202") {
				Game.GetManualManager().click_on_MQ0001_quest_icon(data);
			} else if(data.Quest.GetId() == "MQ0002" && !data.Quest.GetState().IsAccepted()) {
                Game.GetManualManager().tap_on_MQ0002_quest_icon_when_not_accepted(data);
			} else if(data.Quest.GetId() == "MQ0003" && !data.Quest.GetState().IsAccepted()) {
                if(!Game.GetWindowState().ExistWindows()) {
                    StartQuestPanel.Create(data, Game.GetManualManager().GetMQ0003Controller().ShowMQ0003Intro);
                }
            } else if(data.Quest.GetId() == "MQ0004" && !data.Quest.GetState().IsAccepted()) {
                if(!Game.GetWindowState().ExistWindows()) {
                    StartQuestPanel.Create(data, Game.GetManualManager().GetMQ0004Controller().ShowMQ0004Intro);
                }
            } else if(data.Quest.GetId() == "MQ0005" && !data.Quest.GetState().IsAccepted()) {
                if(!Game.GetWindowState().ExistWindows()) {
                    StartQuestPanel.Create(data, Game.GetManualManager().GetMQ0005Controller().ShowMQ0005Intro);
                }
			} else if(data.Quest.GetId() == "MQ0006" && !data.Quest.GetState().IsAccepted()) {
				if(!Game.GetWindowState().ExistWindows()) {
					StartQuestPanel.Create(data, Game.GetManualManager().GetMQ0006Controller().ShowMQ0006Intro);
				}
			} else if(data.Quest.GetId() == "MQ0007" && !data.Quest.GetState().IsAccepted()) {
				if(!Game.GetWindowState().ExistWindows()) {
					StartQuestPanel.Create(data, Game.GetManualManager().GetMQ0007Controller().ShowIntro);
				}
			} else if(data.Quest.GetId() == "MQ00010" && !data.Quest.GetState().IsAccepted()) {                
				if(!Game.GetWindowState().ExistWindows()) {
					StartQuestPanel.Create(data, Game.GetManualManager().GetMQ00010Controller().ShowIntro);
				}
			} else if(data.Quest.GetId() == "MQ00012" && !data.Quest.GetState().IsAccepted()) {
				if(!Game.GetWindowState().ExistWindows()) {
					StartQuestPanel.Create(data, Game.GetManualManager().GetMQ00012Controller().ShowIntro);
				}
			} else {
				if(!Game.GetWindowState().ExistWindows()) {
					StartQuestPanel.Create(data);
				}
			}
			// Runs after whichever branch was taken, so every tap resets the button animation.
			questInfoButton.GetComponent<QuestListButton>().ResetAnimation();
        });
        questInfoButton.GetComponent<QuestListButton>().Init(data.Quest);
        //----------------------------------------
        InitExclamation();
    }

    //---------------------------------------------------------------------------------------------------
    void OnEnable() {
        // Mirrors InitExclamation but also guards against null data. The exclamation is detached
        // from the list container before it is destroyed, and the field is nulled so later calls
        // skip it.
        if(this.data != null
        && this.data.Quest.GetState().IsAccepted() 
        && this.exclamation) {
            this.GetComponent<UIListItemContainer>().RemoveChild(this.exclamation);
            Destroy(this.exclamation);
            this.exclamation = null;
        }
    }

    //---------------------------------------------------------------------------------------------------
    public void InitExclamation() {
        // Removal only goes one way: nothing here re-creates the exclamation, so once it is gone
        // it stays gone for this row.
        bool isAccepted = data.Quest.GetState().IsAccepted();
        if(isAccepted && this.exclamation) {
            this.GetComponent<UIListItemContainer>().RemoveChild(this.exclamation);
            Destroy(this.exclamation);
            this.exclamation = null;
        }
    }

    //---------------------------------------------------------------------------------------------------
    public void ResetView() {
        // Drops the tap handler and blanks the icon. The stored data is kept, so GetData still
        // returns the last quest.
        questInfoButton.SetValueChangedDelegate(null);
        questIcon.SetTex(TexturesHolder.GetTransparentTexture());
    }

    //---------------------------------------------------------------------------------------------------
    public GameObject GetGameObject() {
        return this.gameObject;
    }
}
}
