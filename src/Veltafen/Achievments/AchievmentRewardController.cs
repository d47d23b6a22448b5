/*
 * Waits for a calm moment to show a reward panel when an achievement rank rises. One persistent
 * instance hooks OnRankChanged into the required AchievmentRankChangedHandler. Each rise starts a
 * coroutine that polls until the game is initialized, the player is in a main room or hallway and
 * no window is open, then creates the panel.
 */
using UnityEngine;
using System.Collections;

namespace Veltafen {
	[AddComponentMenu("Achievments/Achievment Reward Controller")]
	[RequireComponent(typeof(AchievmentRankChangedHandler))]
	public class AchievmentRewardController : MonoBehaviour {
		/// <summary>
		/// Static, so it survives scene loads: the first instance keeps itself across loads and any
		/// later copy destroys itself, so only one OnRankChanged is registered.
		/// </summary>
		static bool started = false;

		void Start() {
			if(!started) {
				started = true;

				DontDestroyOnLoad(gameObject);

				GetComponent<AchievmentRankChangedHandler>().RegisterAction(OnRankChanged);
			} else {
				Destroy(gameObject);
			}
		}

		private void OnRankChanged(string achievmentId, int oldRank, int newRank) {
			// Only rises that land on rank 1 to 5 show a panel; for example 2→3 shows one, while
			// 3→3 and 5→6 do not.
			if(oldRank < newRank && newRank <= 5) {
				StartCoroutine(CorShowAchievmentDlg(achievmentId, newRank));
			}
		}

		System.Collections.IEnumerator CorShowAchievmentDlg(string aid, int rank) {
			while(Singleton<SceneManager>.GetSingleton(false) == false) {
				yield return new WaitForSeconds(0.5f);
			}

			while(Singleton<GameController>.GetSingleton(false) == false) {
				yield return new WaitForSeconds(0.5f);
			}

			while(Singleton<GameController>.GetSingleton(false).GameInitialized == false) {
				yield return new WaitForSeconds(0.5f);
			}
    
			while(Veltafen.DataResources.Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) != Veltafen.DataResources.LocationType.mainRoom
				&& Veltafen.DataResources.Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) != Veltafen.DataResources.LocationType.hallway) {
				yield return new WaitForSeconds(1.0f);
			}

			// The do-while waits at least 0.73 s even when no window is open at the first check.
			do {
				yield return new WaitForSeconds(0.73f);
			} while(Game.GetWindowState().ExistWindows());

			Veltafen.Achievments.Achievment a = Game.GetAchievmentManager().GetAchievment(aid);
			
			if(a != null) {
				Veltafen.Achievments.AchievmentRankData ard = a.Data.GetRankData(rank);
				
				if(ard != null) {
					Veltafen.AchievmentRankRewardPanel.Create(new AchievmentRankRewardPanel.Data() {
							Achievment = a,
							Rank = ard
						});
				}
			}
		}
	}
}
