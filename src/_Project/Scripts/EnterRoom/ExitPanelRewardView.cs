/*
 * Fills the exit panel's reward texts and icons and sets up its enter-again button. The values
 * come either from the room reward data or, in InitWithFailStatus, are shown as zeros. ResetView
 * blanks all of it.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	// the room's reward on the exit room panel (exp and silver as the enemies and bonuses change them) and its enter again button
	[AddComponentMenu("Game/EnterRoom/Exit Panel Reward View")]
	public class ExitPanelRewardView : MonoBehaviour
	{
		[SerializeField]
		private SpriteText expText;

		[SerializeField]
		private SpriteText silverText;

		[SerializeField]
		private SpriteBase expIcon;

		[SerializeField]
		private SpriteBase silverIcon;

		[SerializeField]
		private EnterAgainButton enterAgainButton;

		public void Init(Location location)
		{
			GamePlay.RoomRewardData reward = GamePlay.GetRoomRewardData();

			// Each total is the affected amount plus the bonus: 120 exp with a 30 bonus shows as
			// "150".
			expText.Text = (reward.AffectedExp + reward.BonusExpAddition).ToString();
			silverText.Text = (reward.AffectedSilver + reward.BonusSilverAddition).ToString();

			expIcon.SetTex(TexturesHolder.GetExp2Texture());
			silverIcon.SetTex(TexturesHolder.GetSilverTexture());

			enterAgainButton.Init(location);
		}

		public void InitWithFailStatus()
		{
			expText.Text = "0";
			silverText.Text = "0";

			expIcon.SetTex(TexturesHolder.GetExp2Texture());
			silverIcon.SetTex(TexturesHolder.GetSilverTexture());

			// With no location argument, the enter-again button gets the location the game state
			// holds as the search location.
			enterAgainButton.Init(Res.GetLocationManager().GetLocation(Game.GetGameState().GetSearchLocation()));
		}

		public void ResetView()
		{
			expText.Text = string.Empty;
			silverText.Text = string.Empty;

			expIcon.SetTex(TexturesHolder.GetTransparentTexture());
			silverIcon.SetTex(TexturesHolder.GetTransparentTexture());

			enterAgainButton.ResetView();
		}
	}
}
