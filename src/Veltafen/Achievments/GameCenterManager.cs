/*
 * Wraps Unity's Social API for Game Center achievements. Init asks for authentication at most once
 * per instance. ReportProgress and ShowAchievmentsUI act only on iPhone with an authenticated
 * local user and do nothing elsewhere, while the banner call has no platform check. HasAchievment
 * checks an id against a fixed list.
 */
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine;

public class GameCenterManager {
	/// <summary>
	/// Cleared on the first Init call, so later calls never retry authentication, even if the first
	/// attempt failed.
	/// </summary>
	private bool needAuthinticate = true;

	private string[] achievmentIds = new string[] {
		"A0001", "A0002", "A0003", "A0004", "A0005", "A0006", "A0007", "A0008", "A0009", "A0010", "A0011", "A0012", "A0013", "A0014", "A0015", "A0016", "A0017", "A0018", "A0019", "A0020", "A0021", "A0022", "A0023", "A0024", "A0025", "A0026", "A0027"
	};

	public bool HasAchievment(string aid) {
		foreach(string s in achievmentIds) {
			if(s == aid) {
				return true;
			}
		}

		return false;
	}

	public void Init() {
		if(needAuthinticate) {
			needAuthinticate = false;
			if(Application.platform == RuntimePlatform.IPhonePlayer && Social.localUser != null && Social.localUser.authenticated == false) {
				Social.localUser.Authenticate((bool status) => {
				});
			} 
		}
	}

	public void ReportProgress(string aid, float progress) {
		if(Application.platform == RuntimePlatform.IPhonePlayer && Social.localUser != null && Social.localUser.authenticated) {
			Social.ReportProgress(aid, progress, (bool status) => {
			});
		}
	}

	public void ShowAchievmentsUI() {
		if(Application.platform == RuntimePlatform.IPhonePlayer && Social.localUser != null && Social.localUser.authenticated) {
			Social.ShowAchievementsUI();
		}
	}

	public void ShowGameCenterBanner() {
		GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
	}
}
