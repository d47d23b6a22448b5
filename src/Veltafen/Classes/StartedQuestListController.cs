/*
 * Keeps a scroll list of started quests in step with quest events. Init must run first: it caches
 * the UIScrollList, registers handlers on four quest-event components and adds one
 * StartQuestListContainer row per running quest. A started quest adds a row at the top. A
 * completed or reset quest removes its row. A change in accepted state refreshes the matching
 * row's exclamation. Refresh rebuilds all rows without registering the handlers again.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen;
using Veltafen.Quests;

namespace Veltafen {
[RequireComponent(typeof(UIScrollList)), AddComponentMenu("Game/Quests/Started Quest List Controller")]
public class StartedQuestListController : MonoBehaviour {
    
    #region [SerializeField]
    [SerializeField]
    private GameObject listItemPrefab = null;
    #endregion

    /// <summary>
    /// Set in Init; every handler reads it, so none of them can run before Init.
    /// </summary>
    private UIScrollList scrollList = null;

    //---------------------------------------------------------------------------------------------------
    private void OnQuestAcceptedChanged(Quest quest) {
        UpdateExclamationForId(quest.GetData().GetId());
    }

    //---------------------------------------------------------------------------------------------------
    private void UpdateExclamationForId(string questId) {
        // Matches rows by QuestId and checks every row, so each duplicate row for the same quest
        // is updated.
        for(int i = 0; i < scrollList.Count; i++) {
            IUIListObject io = scrollList.GetItem(i);
            if(io.gameObject.GetComponent<StartQuestListContainer>().GetData().QuestId == questId) {
                io.gameObject.GetComponent<StartQuestListContainer>().InitExclamation();
            }
        }
    }

    //---------------------------------------------------------------------------------------------------
    private void OnQuestResetted(Quest quest) {
        // Stops at the first row whose QuestId matches the reset quest, then removes that row.
        IUIListObject ui = null;
        for(int i = 0; i < scrollList.Count; i++) {
            StartQuestPanel.Data pd = scrollList.GetItem(i).gameObject.GetComponent<StartQuestListContainer>().GetData();  
            if(pd.QuestId == quest.GetData().GetId()) {
                ui = scrollList.GetItem(i);
                break;
            }
        }
        scrollList.RemoveItem(ui, true);
    }

    //---------------------------------------------------------------------------------------------------
    private void OnQuestCompleted(Quest q) {
        this.DeleteItemWithId(q.GetData().GetId());
    }

    //---------------------------------------------------------------------------------------------------
    private void OnQuestStarted(Quest q) {
        StartQuestPanel.Data questData = q.GetStartQuestPanelData();
        // Index 0 puts the new quest at the top, and the list then scrolls to 0 so the new row is
        // visible.
        IUIListObject uio = scrollList.CreateItem(this.listItemPrefab, 0);
        uio.gameObject.GetComponent<StartQuestListContainer>().Init(questData);
        scrollList.ScrollListTo(0f);

        // Once the manual is completed, each new quest also gets a pointing arrow.
        if(Game.GetManualManager().IsManualCompleted()) {
            CreateNewQuestArrow();
        }
	}

    //---------------------------------------------------------------------------------------------------
    void CreateNewQuestArrow() {
        // Any arrow with id 1000 is destroyed first, so repeated quest starts leave a single
        // arrow. It is shown for 5 seconds and moves from bottom to top.
        ManualArrow.DestroyArrow(1000);
        Vector3 arrowPosition = new Vector3(-840, 450, -25);
        ManualArrow.ManualArrowData maad = new ManualArrow.ManualArrowData();
        maad.ArrowId = 1000;
        maad.NeedDestroy = true;
        maad.Duration = 5f;
        maad.MoveDirection = ManualArrow.ManualArrowMoveDirection.DownToUp;
        maad.Type = ManualArrow.ArrowType.Look;
        ManualArrow.Create(maad, arrowPosition);
    }

    //---------------------------------------------------------------------------------------------------
    private void DeleteItemWithId(string questId) {
        IUIListObject ui = null;
        for(int i = 0; i < scrollList.Count; i++) {
            IUIListObject io = scrollList.GetItem(i);
            // Only the first match is removed; if nothing matches, the list is left unchanged.
            if(io.gameObject.GetComponent<StartQuestListContainer>().GetData().QuestId == questId) {
                ui = io;
                break;
            }
        }
        if(ui != null) {
            scrollList.RemoveItem(ui, true);   
        }
    }

    //---------------------------------------------------------------------------------------------------
    private List<StartQuestPanel.Data> GetRunningQuestDatas() {
        List<StartQuestPanel.Data> l = new List<StartQuestPanel.Data>();
        foreach(Quest q in Game.GetQuestManager().GetRunningQuests()) {
            l.Add(q.GetStartQuestPanelData());
        }
        return l;
    }

    //---------------------------------------------------------------------------------------------------
    public void Init() {
        this.scrollList = this.GetComponent<UIScrollList>();
        GetComponent<QuestCompletedHandler>().RegisterAction(OnQuestCompleted);
        GetComponent<QuestStartedHandler>().RegisterAction(OnQuestStarted);
        GetComponent<QuestAcceptedStateChangedHandler>().RegisterAction(OnQuestAcceptedChanged);
        GetComponent<QuestResettedHandler>().RegisterAction(OnQuestResetted);
        //--------------------------------------------

        foreach(StartQuestPanel.Data sqpd in GetRunningQuestDatas()) {
            // Rows are appended in the order GetRunningQuests returns them, unlike OnQuestStarted,
            // which inserts at the top.
            IUIListObject uio = scrollList.CreateItem(this.listItemPrefab);
            uio.gameObject.GetComponent<StartQuestListContainer>().Init(sqpd);
        }
    }

    //---------------------------------------------------------------------------------------------------
    public void Refresh() {
        // Clears all rows and refills them from the running quests, so it can be called repeatedly
        // after Init.
        this.scrollList.ClearList(false);
        foreach(StartQuestPanel.Data sqpd in GetRunningQuestDatas()) {
            IUIListObject uio = scrollList.CreateItem(this.listItemPrefab);
            uio.gameObject.GetComponent<StartQuestListContainer>().Init(sqpd);
        }
    }
}
}
