/*
 * Food shop tab: enabling it records the opened tab and asks the MQ0008 controller for the arrow
 * on food, which is destroyed again on disable. The first Update with the shop visible initializes
 * it once with the food data.
 */
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	[AddComponentMenu("Game/Store/Food Store Panel")]
	public class FoodStorePanel : StorePanel<FoodStoreView, List<IStoreElementData>, IStoreElementData>
	{
		public override void OnEnable ()
		{
			base.OnEnable ();
			
			Shop.GetSingleton().SetOpenedTab(OpenedTabType.Foods);
			Game.GetManualManager().GetMQ0008Controller().CreateArrowOnFood();
			
			if (Shop.GetSingleton().IsVisible())
			{
			}
		}
		
		private void OnDisable()
		{
			Game.GetManualManager().GetMQ0008Controller().DestroyArrowOnFood();
		}
		
		private void Update()
		{
			if(!initialized && Shop.GetSingleton().IsVisible ())
			{
				initialized = true;
				Init(Shop.GetSingleton().GetInitData().Foods);
			}
		}
	}
}
