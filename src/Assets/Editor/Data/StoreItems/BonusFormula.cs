/*
 * A bonus recipe: a list of ingredient ids, each with a count, that answers how many of a given
 * ingredient it calls for.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace Veltafen.DataResources
{
	public class BonusFormulaEntry
	{
		private string ingredientId;
		private int ingredientCount;
		
		public BonusFormulaEntry(string ingrId, int ingrCount)
		{
			this.ingredientId = ingrId;
			this.ingredientCount = ingrCount;
		}
		
		public string GetIngredientId()
		{
			return ingredientId;
		}
		
		public int GetIngredientCount()
		{
			return ingredientCount;
		}
	}
	
	public class BonusFormula 
	{
		private List<BonusFormulaEntry> entries;
		
		public BonusFormula(List<BonusFormulaEntry> entries)
		{
			this.entries = entries;
		}
		
		public List<BonusFormulaEntry> GetEntries()
		{
			return entries;
		}
		
		/// <summary>
		/// Returns the count of the first entry whose id matches, or 0 when none does; with entries
		/// A×2 then A×5, asking for A gives 2.
		/// </summary>
		public int GetEntryCount(string id)
		{
			var BFEntry = entries.Where(delegate(BonusFormulaEntry e) 
			{
				return e.GetIngredientId() == id;
			}).FirstOrDefault();
			
			if(BFEntry != null)
			{
				return BFEntry.GetIngredientCount();
			}
			
			return 0;
		}
	}
}
