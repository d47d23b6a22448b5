/*
 * A test-menu page that logs "id : name" for every tool, bonus, food, diff and ingredient in the
 * store resources, in that order.
 */
namespace Veltafen
{
	using UnityEngine;
	using System.Collections.Generic;
	using Veltafen.DataResources;
	
	public class PrintItemsIdNamesTest : BaseTest
	{
		public override void OnGUI()
		{
			if(GUILayout.Button("Print Items Id Names"))
			{
				StoreResourceManager store = Res.GetStoreResourceManager();
				Print(store.GetToolManager().GetTools());
				Print(store.GetBonusManager().GetBonuses());
				Print(store.GetFoodManager().GetFoods());
				Print(store.GetDiffManager().GetDiffs());
				Print(store.GetIngredientManager().GetIngredients());
			}
		}
		
		/// <summary>
		/// Each manager's list goes through this same loop, one log line per item.
		/// </summary>
		private void Print(IEnumerable<IStoreElementData> items)
		{
			foreach(IStoreElementData item in items)
			{
				Debug.Log(item.GetId() + " : " + item.GetName());
			}
		}
	}
}
