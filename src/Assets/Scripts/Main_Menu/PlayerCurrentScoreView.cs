/*
 * Shows the player's current score and, if the player top has an entry for the location, the
 * player's position; otherwise the position text is emptied.
 */
using UnityEngine;

namespace Veltafen
{
	public class PlayerCurrentScoreView : MonoBehaviour 
	{
		public class Data
		{
			public int CurrentScore { get; set; }
			public int LocationId { get; set; }
		}
		
		//top
		[SerializeField]
		private SpriteText topText;
				
		//current score
		[SerializeField]
		private SpriteText currentScoreText;
		
		//init scores
		public void Init(Data initData)
		{
			currentScoreText.Text = initData.CurrentScore.ToString();
		
			
			TopManager topManager = NetworkSystem.Instance.GetTopManager();		
			if(topManager.GetPlayerTopManager().ExistTopForLocation(initData.LocationId))
			{
				TopData td = topManager.GetPlayerTopManager().GetTopForLocation(initData.LocationId);
				topText.Text = td.GetTopPosition().ToString();
			}
			else
			{
				topText.Text = string.Empty;
			}				
		}
		
		/// <summary>
		/// Only the score text is reset; the position text keeps its last value.
		/// </summary>
		public void Reset()
		{
			currentScoreText.Text = "0";	
		}
	}
}
