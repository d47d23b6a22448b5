/*
 * Hooks a UIButton in Start so that a press clears manual arrows and posts an invite text through
 * FacebookController under the "POST_CODE" key. The text is the localized "facebook_invite" with
 * "%code%" replaced by the player's hex id.
 */
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;

namespace Veltafen
{
	public class FacebookButtonPostMessage : MonoBehaviour
	{
		[SerializeField]
		UIButton facebookButton;

		void Start()
		{
			Debug.Log ("on facebook button clicked");
			facebookButton.SetValueChangedDelegate(OnFacebookButton);
		}
		
		string GetInviteString()
		{
			// GetUser returns null when no player is set, so this needs a player in
			// UserDataManager first.
			string inviteStr = TextUtils.ReplaceVar(Localization.GetText("facebook_invite"),
				"%code%",
				Game.StorageManager.GetUserManager().GetUser(Game.StorageManager.GetUserManager().GetPlayerId()).GetHexIdString()  );
			return inviteStr;
		  }
		
		void OnFacebookButton(IUIObject btn)
		{
			ManualArrow.DestoyAll();
			Debug.Log("FacebookButtonPostMessage : On Facebook Button Clicked");

			
			Debug.Log ("Facebook Text : " + GetInviteString());
			
			Singleton<FacebookController>.GetSingleton(false).PostMessageWithKey(GetInviteString(), "POST_CODE");
        }
	}
}
