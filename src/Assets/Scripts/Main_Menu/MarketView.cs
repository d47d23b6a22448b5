/*
 * Shows one randomly picked store element, either a bonus or a tool, with its icon and
 * description. Touching it opens a buy window for that element. Init must run before touches are
 * handled, because it stores the element and the entry name and then registers OnTouch.
 */
using UnityEngine;
using Veltafen.Data;
using Veltafen.DataResources;
using System.Collections.Generic;

namespace Veltafen
{
	public class MarketView : MonoBehaviour 
	{
		[SerializeField]
		private SpriteBase elementIcon;
		
		[SerializeField]
		private SpriteText elementDescription;
		
		[SerializeField]
		private Collider clickCollider;
		
		private IStoreElementData marketData;
		
		//request entry name
		private string entry_name = string.Empty;
		
		public void Init(string entry_name)
		{
			//choose element--------------
			
			//add all bonuses
			List<IStoreElementData> list = new List<IStoreElementData>();
			// Bonuses go first and tools after them in one list. With 3 bonuses and 2 tools, a
			// Next() of 7 gives 7 % 5 = 2, the last bonus.
			foreach(BonusData bd in Res.GetStoreResourceManager().GetBonusManager().GetBonuses())
			{
				list.Add(bd);
			}
			
			//add all tools to list
			foreach(ToolData td in Res.GetStoreResourceManager().GetToolManager().GetTools())
			{
				list.Add(td);
			}
			
			//determine random data
			IStoreElementData randomData = list[Utils.Random.Next() % list.Count];
		
			//-------------------------------------
			
			marketData = randomData;
			
			//set data
			elementIcon.SetTex(randomData.GetTexture());
			elementDescription.Text = randomData.GetDescription();
		
			//register action to show window
			this.GetComponent<InputHandler>().RegisterAction(OnTouch);
			
			//save entry name
			this.entry_name = entry_name;
			
		}
		
		
		private void OnTouch(Vector2 pos)
		{
			// Only a hit on an object whose name equals clickCollider's name counts, and no buy
			// panel opens while one already exists.
			if(SceneUtils.MainCameraRaycastName(pos) == clickCollider.name)
			{
				print("show buy window");
				
				if(!Game.GetWindowState().ExistWindow("BUY_ELEMENT_PANEL"))
				{
					BuyElementPanel.Create(marketData, entry_name);
				}
			}
		}
	}
}
