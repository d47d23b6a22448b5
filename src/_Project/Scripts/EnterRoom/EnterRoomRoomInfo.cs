/*
 * Fills the rank, progress and record views for a location id from the player's location data;
 * ResetView blanks them all.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	// the room's state for the enter and exit room panels: its rank, the progress to the next rank and the player's record
	[AddComponentMenu("Game/EnterRoom/Enter Room Room Info")]
	public class EnterRoomRoomInfo : MonoBehaviour
	{
		[SerializeField]
		private SpriteText rankText;

		[SerializeField]
		private UIProgressBar progressBar;

		[SerializeField]
		private SpriteText progressText;

		[SerializeField]
		private SpriteText recordText;

		public void Init(int locationId)
		{
			LocationRank rank = Game.GetPlayerLocationsManager().GetLocationRank(locationId);
			float progress = Game.GetPlayerLocationsManager().GetProgress(locationId);

			// The localization key is Loc_rank_ followed by the rank's enum name in lower case.
			rankText.Text = Localization.GetText("Loc_rank_" + rank.ToString().ToLower());

			progressBar.Value = progress;
			// The progress value is scaled by 100 and rounded, so 0.456 shows as "46%".
			progressText.Text = Mathf.RoundToInt(progress * 100f).ToString() + "%";

			int record = Game.GetPlayerLocationsManager().GetRecord(locationId);
			// int.MinValue is treated as no record and shown as empty text.
			recordText.Text = record == int.MinValue ? string.Empty : record.ToString();
		}

		public void ResetView()
		{
			rankText.Text = string.Empty;
			progressBar.Value = 0;
			progressText.Text = string.Empty;
			recordText.Text = string.Empty;
		}
	}
}
