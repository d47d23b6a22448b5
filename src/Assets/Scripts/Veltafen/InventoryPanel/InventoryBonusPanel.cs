/*
 * Fills one inventory page's bonus view slots from up to views.Length items and resets the slots
 * left over.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Veltafen.DataResources;
using System.Linq;

namespace Veltafen
{
	public class InventoryBonusListItemContainer:BaseInventoryListItemContainer<BonusData>
	{
		[Serializable]
		public class Controls
		{
			public BonusInventoryView[] views;
			List<BonusData> data;
			IGameObject parent;
			
			public void Init(List<BonusData> items, IGameObject parent)
			{
				this.data = items;
				this.parent= parent;
				
				// With 3 items and 4 views, views 0 to 2 get data and view 3 is reset; items
				// beyond the view count are not shown.
				for(int i =0;i<System.Math.Min(data.Count, views.Length); ++i)
				{
					this.views[i].Init(data[i]);
				}
				if(data.Count<views.Length)
				{
					for(int j = data.Count; j<views.Length; ++j)
					{
						views[j].ResetView();
					}
				}
			}
			public void Reset()
			{
                foreach(BonusInventoryView view in views)
				{
					view.ResetView();	
				}
			}
		}
		
		public Controls controls;
		
		void OnDestroy()
		{
			controls.views = null;
		}
		
		public override void Init(List<BonusData> data)
		{
			controls.Init(data, this);
		}
		public override void ResetView()
		{
			controls.Reset();
		}
	}
}
