/*
 * Fills a main-menu panel for one location with a leader's count, avatar and name. The data comes
 * from the all-users top when the network setting is off, and from the first record of the records
 * manager when it is on. When no all-users top exists for the location, Clear blanks all six
 * fields and shows the localized connection message instead.
 */
using UnityEngine;
using Veltafen.Data;
using Veltafen.DataResources;

namespace Veltafen
{
	public class AllTopInfo : MonoBehaviour 
	{
		//count
		[SerializeField]
		private SpriteText countText;
		
		//position+userName
		[SerializeField]
		private SpriteText headText;
		
		//"нет подключения к интернету"
		[SerializeField]
		private SpriteText verifyMessageText;
		
		//user icon
		[SerializeField]
		private SpriteBase userIconSprite;
		
		//user name
		[SerializeField]
		private SpriteText userNameText;
		
		//m1,m2 or alpha 0
		[SerializeField]
		private SpriteBase medalIcon;
		
		public void Init(int locationId)
		{
			RecordsManager recordManager = NetworkSystem.Instance.GetRecordsManager();
			TopManager topManager = NetworkSystem.Instance.GetTopManager();
			// This existence check governs both branches: without an all-users top for the
			// location nothing is read, whichever setting is active.
			if(topManager.GetAllUsersTopManager().ExistTopForLocation(locationId))
			{				
				if(!GameSettings.EnableNetworkFeature)
				{				
					
					TopData topData = topManager.GetAllUsersTopManager().GetTopForLocation(locationId);
					
					countText.Text = topData.GetUserCount().ToString();
					userIconSprite.SetTex(Res.GetAvaManager().GetTexture(topData.GetUserAvatar()));
					userNameText.Text = topData.GetUserName();
				}
				else
				{
					RecordData recordData = recordManager.GetRecords1(locationId);
					// A null record leaves the count, icon and name from any earlier Init on
					// screen; only a log line is written.
					if(recordData != null)
					{
						countText.Text = recordData.GetCount().ToString();
						userIconSprite.SetTex(Res.GetAvaManager().GetTexture(recordData.GetUserAvatar()));
						userNameText.Text = recordData.GetUserName();
					}
					else
					{
						Debug.Log("Record Data no exist");		
					}
					
					Debug.Log("AllTopInfo init");											
				}
				
				// headText and medalIcon are not set on this path, so they keep whatever they
				// showed before.
				verifyMessageText.Text = " ";				
			}
			else
			{
				Clear();			
			}
		}
		
		private void Clear()
		{
			verifyMessageText.Text = Localization.GetText("verify_internet_connection");
			headText.Text = string.Empty;
			userNameText.Text = string.Empty;
			userIconSprite.SetTex(TexturesHolder.GetTransparentTexture());
			medalIcon.SetTex(TexturesHolder.GetTransparentTexture());
			countText.Text = string.Empty;
		}
	}
}
