/*
 * Bonus shop tab: enabling it records the opened tab and, if the shop is visible, notifies the
 * manual manager, which is also notified on disable. The first visible Update initializes it once
 * with the bonus data.
 */
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	[AddComponentMenu("Game/Store/Bonus Store Panel")]
	public class BonusStorePanel : StorePanel<BonusStoreView, List<IStoreElementData>, IStoreElementData>
	{
		public override void OnEnable ()
		{
			base.OnEnable ();
			
			Shop.GetSingleton().SetOpenedTab(OpenedTabType.Bonuses);
			
			if (Shop.GetSingleton().IsVisible())
			{
				Game.GetManualManager().store_bonus_panel_enabled ();
			}
		}
		
		public void OnDisable ()
		{
			Game.GetManualManager().store_bonus_panel_disabled ();
		}
		
		private void Update()
		{
			if(!initialized && Shop.GetSingleton().IsVisible ())
			{
				initialized = true;
				Init(Shop.GetSingleton().GetInitData().Bonuses);
			}
		}
	}
}
