/*
 * Keeps the given list of ingredient data and answers lookups over it: the whole list, the first
 * entry with a given id, or the entries whose drop rooms include a location.
 */
using System.Collections.Generic;
using System.Linq;

namespace Veltafen.DataResources
{
	public class IngredientResourceManager {
		private List<IngredientData> ingredients;
		
		public IngredientResourceManager (List<IngredientData> ingredients) {
			this.ingredients = ingredients;
		}
		
		public List<IngredientData> GetIngredients () {
			return ingredients;
		}
		
		public IngredientData GetIngredient (string id) {
			// Gives null when no id matches; with duplicate ids the earliest entry wins.
			return ingredients.Where (ingr => ingr.GetId () == id).FirstOrDefault ();
		}
		
		// returns a list of avaialble ingredient datas for given room id
		public List<IngredientData> GetIngredientDatasForLocation (int locationId)
		{
			List<IngredientData> result = new List<IngredientData>();
			
			foreach (IngredientData data in ingredients) {
				// There is no break after a match, so an ingredient listing the same room twice is
				// added twice.
				foreach (int roomId in data.GetDropRooms()) {
					if (roomId == locationId) {
						result.Add(data);
					}
				}
			}
			return result;
		}
	}
}
