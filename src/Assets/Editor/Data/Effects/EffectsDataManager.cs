/*
 * reads <food_effect> nodes into FoodEffectData records, wraps them in a FoodEffectManager and
 * exposes only that manager. Lookups run by FoodEffect value.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class EffectsDataManager
	{
		private FoodEffectManager foodEffectManager;

		public EffectsDataManager(FoodEffectManager foodEffectManager)
		{
			this.foodEffectManager = foodEffectManager;
		}

		public FoodEffectManager GetFoodEffectManager()
		{
			return foodEffectManager;
		}

		// <food_effect id value tag/>: health given and max health added
		public static EffectsDataManager Read(XmlNode parent)
		{
			List<FoodEffectData> effects = new List<FoodEffectData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "food_effect")
				{
					// the id attribute must name a FoodEffect member exactly, since Enum.Parse is
					// case-sensitive here and throws otherwise
					effects.Add(new FoodEffectData((FoodEffect)System.Enum.Parse(typeof(FoodEffect), node.GetStringAttribute("id")),
						node.GetIntAttribute("value"), node.GetIntAttribute("tag")));
				}
			}
			return new EffectsDataManager(new FoodEffectManager(effects));
		}
	}

	public class FoodEffectManager
	{
		private List<FoodEffectData> effects;

		public FoodEffectManager(List<FoodEffectData> effects)
		{
			this.effects = effects;
		}

		public IEffectData<FoodEffect> GetEffect(FoodEffect id)
		{
			// returns the first record with that id, so a repeated id keeps the earlier one; an id
			// absent from the XML gives null
			foreach (FoodEffectData effect in effects)
			{
				if (effect.GetId() == id)
				{
					return effect;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// handed out as IEffectData&lt;FoodEffect&gt;, so callers see it only through that interface
	/// </summary>
	public class FoodEffectData : IEffectData<FoodEffect>
	{
		private FoodEffect id;
		private int value;
		private int tag;

		public FoodEffectData(FoodEffect id, int value, int tag)
		{
			this.id = id;
			this.value = value;
			this.tag = tag;
		}

		public FoodEffect GetId() { return id; }

		// health the food gives
		public int GetValue() { return value; }

		// max health it adds
		public int GetTag() { return tag; }
	}
}
