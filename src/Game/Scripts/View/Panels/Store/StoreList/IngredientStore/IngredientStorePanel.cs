/*
 * Ingredient shop tab: enabling it records the opened tab, and the first Update with the shop
 * visible initializes it once with the shop's ingredient data.
 */
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	public class IngredientStorePanel : StorePanel<IngredientStoreView, List<IStoreElementData>, IStoreElementData>
	{
		public override void OnEnable ()
		{
			base.OnEnable ();
			
			Shop.GetSingleton().SetOpenedTab(OpenedTabType.Ingredient);
		}
		
		private void Update()
		{
			if(!initialized && Shop.GetSingleton().IsVisible ())
			{
				initialized = true;
				Init(Shop.GetSingleton().GetInitData().Ingredient);
			}
		}
		
	}
}
