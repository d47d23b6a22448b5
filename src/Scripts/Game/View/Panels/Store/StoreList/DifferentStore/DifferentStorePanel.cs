/*
 * Miscellaneous shop tab: enabling it records the opened tab, and the first Update with the shop
 * visible initializes it once with the shop's Different data.
 */
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	[AddComponentMenu("Game/Store/Different Store Panel")]
	public class DifferentStorePanel : StorePanel<DifferentStoreView, List<IStoreElementData>, IStoreElementData>
	{
		public override void OnEnable ()
		{
			base.OnEnable ();
			
			Shop.GetSingleton().SetOpenedTab(OpenedTabType.Different);
		}
		
		private void Update()
		{
			if(!initialized && Shop.GetSingleton().IsVisible ())
			{
				initialized = true;
				Init(Shop.GetSingleton().GetInitData().Different);
			}
		}
	}
}
