/*
 * Prompts for a store review when the player's level changes and remembers the player's answer as
 * an integer under REVIEW_STATUS_KEY. Level changes arrive through the handler registered in
 * Awake. Each one starts a coroutine that waits until no windows are open and then reads the
 * stored status. The three On... methods write the answer back.
 */
using UnityEngine;
using System.Collections;
using Veltafen.PlayerAPI;

namespace Veltafen {
[RequireComponent(typeof(PlayerStatsChangedHandler))]
public class ReviewManager : Singleton<ReviewManager> {

    const string REVIEW_STATUS_KEY = "REVIEW_STATUS";

    /// <summary>
    /// Static flag so that only the first instance registers and persists across scenes; later
    /// copies destroy themselves.
    /// </summary>
    private static bool created = false;

    void Awake() {
        if(!created) {
            created = true;
            DontDestroyOnLoad(base.gameObject);
            GetComponent<PlayerStatsChangedHandler>().RegisterAction(OnPlayerStatsChanged);
        } else {
            Destroy(base.gameObject);
        }
    }

    private void OnPlayerStatsChanged(PlayerStatsParam psp) {
        if(psp.StatsType == StatsType.level) {
            StartCoroutine(CorReviewWnd(psp.Level));
        }
    }

    private IEnumerator CorReviewWnd(int lvl) {
        while(Game.GetWindowState().ExistWindows()) {
            yield return new WaitForSeconds(0.4f);
        }
        
        // Status 0 means not yet answered and 2 means remind later. Status 1 (rated) and 3
        // (cancelled) match neither branch, so they never prompt again. Example: with status 2,
        // level 12 prompts and level 13 does not.
        int status = SaveManager.GetInt(REVIEW_STATUS_KEY, 0);
        if(status == 0) {
            if(lvl >= 10) {
                XCODE.GetSingleton().ShowReviewAlert();   
            }
        } else if(status == 2) {//remind then
            if(lvl >= 10 && lvl % 2 == 0) {
                XCODE.GetSingleton().ShowReviewAlert();
            }
        }
    }

    public void OnReviewCancel() {
        SaveManager.SetInt(REVIEW_STATUS_KEY, 3);
    }
    
    public void OnReviewRate() {
        SaveManager.SetInt(REVIEW_STATUS_KEY, 1);
        Application.OpenURL(Settings.ReviewLink);
    }

    public void OnReviewRemind() {
        SaveManager.SetInt(REVIEW_STATUS_KEY, 2);
    }
}
}
