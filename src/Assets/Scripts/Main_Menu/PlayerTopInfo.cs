/*
 * Fills the player's own leaderboard row for one location: count, rank or medal, name and avatar.
 * With the network setting on, it reads the player top. Position 1 or 2 shows the M1 or M2 medal
 * with no rank text, and any other position, for example 5, shows "5" with a transparent medal.
 * With the setting off, only the count from the first record is shown. When no data exists, Clear
 * puts single spaces in the texts and the avatar is set again, so it stays visible.
 */
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.Data;

namespace Veltafen
{
	public class PlayerTopInfo : MonoBehaviour 
	{
		//count
		[SerializeField]
		private SpriteText countText;
		
		//user icon
		[SerializeField]
		private SpriteBase userIconSprite;
		
		//user name
		[SerializeField]
		private SpriteText userNameText;
		
		//rating(486-th place)
		[SerializeField]
		private SpriteText ratingText;
		
		//m1,m2 or alpha 0
		[SerializeField]
		private SpriteBase medalIcon;
		
		public void Init(int locationId)
		{			
			if(GameSettings.EnableNetworkFeature)
			{
				TopManager manager = NetworkSystem.Instance.GetTopManager();				
				// A missing player top manager falls to Clear, and name and rating stay blank.
				if(manager.GetPlayerTopManager() != null)
				{				
					if(manager.GetPlayerTopManager().ExistTopForLocation(locationId))
					{
						TopData topData = manager.GetPlayerTopManager().GetTopForLocation(locationId);
					
						countText.Text = topData.GetUserCount().ToString();
						
						if(topData.GetTopPosition() == 1)
						{
							ratingText.Text = string.Empty;
							medalIcon.SetTex(TexturesHolder.GetM1Texture());							
						}
						else if(topData.GetTopPosition() == 2)
						{							
							ratingText.Text = string.Empty;
							medalIcon.SetTex(TexturesHolder.GetM2Texture());
						}
						else
						{
							ratingText.Text = topData.GetTopPosition().ToString();
							medalIcon.SetTex(TexturesHolder.GetTransparentTexture());
						}
					}
					else
					{
						// A missing top for this location blanks only rank, count and medal; the
						// name and avatar below are still filled.
						ratingText.Text = " ";
						countText.Text = " ";
						medalIcon.SetTex(TexturesHolder.GetTransparentTexture());						
					}				
					
					userNameText.Text = Game.GetPlayerStats().GetName();
					userIconSprite.SetTex(Res.GetAvaManager().GetTexture(Game.GetPlayerStats().GetAvatar()));
				}
				else
				{
					Clear();					
					
					//set user info
					userIconSprite.SetTex(Res.GetAvaManager().GetTexture(Game.GetPlayerStats().GetAvatar()));
				}
			}
			else
			{
				RecordsManager recordManager = NetworkSystem.Instance.GetRecordsManager();
				RecordData recordData = recordManager.GetRecords1(locationId);
				
				// In this branch ratingText is not written, so a rank from an earlier Init
				// remains.
				if(recordData != null)
				{
					countText.Text = recordData.GetCount().ToString();
					
					userIconSprite.SetTex(Res.GetAvaManager().GetTexture(Game.GetPlayerStats().GetAvatar()));
					userNameText.Text = Game.GetPlayerStats().GetName();
					
					medalIcon.SetTex(TexturesHolder.GetTransparentTexture());
				}
				else
				{
					Clear();					
					
					//set user info
					userIconSprite.SetTex(Res.GetAvaManager().GetTexture(Game.GetPlayerStats().GetAvatar()));
				}
			}
		}
		
		private void Clear()
		{
			userNameText.Text = " ";
			
			userIconSprite.SetTex(TexturesHolder.GetTransparentTexture());
						
			countText.Text = " ";
			
			medalIcon.SetTex(TexturesHolder.GetTransparentTexture());
			
			ratingText.Text = " ";
		}
	}
}
