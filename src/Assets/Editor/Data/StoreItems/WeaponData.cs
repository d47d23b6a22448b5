/*
 * Store data for a weapon, one kind of miscellaneous item: a localized name, description and
 * invitation text, an effect, a silver-or-gold price, a probability scaled by player level, and an
 * icon prefab and texture loaded on request. It reports weapon as its store type and, from the
 * base class, other as its inventory type.
 */
using UnityEngine;

namespace Veltafen.DataResources
{
	public class WeaponData : DifferentData
	{
		private string id;
		private string name;
		private string description;
		private string invitation;
		
		private int silver; // silver or gold, silver is preferential
		private int gold;
		
		private string iconPath;
		private GameObject iconPrefab;
		
		private WeaponEffect effect;
		
		private string texturePath;
		
		private Texture2D tex;
		
		float prob;
		
		public WeaponData (string id, string name, string description, WeaponEffect effect, int silver, int gold, string iconPath, string invitation, string texturePath, float prob)
		{
			this.id = id;
			this.name = name;
			this.description = description;
			this.silver = silver;
			this.gold = gold;
			
			this.iconPath = iconPath;
			this.effect = effect;
			this.invitation = invitation;
			this.texturePath = texturePath;
			this.prob = prob;
		}
		
		public float GetProb()
		{
			// Only the item with id "W001" keeps its base probability; every other weapon
			// multiplies it by the player's current level, so a base of 0.1 at level 3 gives about
			// 0.3.
			if(id == "W001"){
				return prob;
			}else{
				return Game.GetPlayerStats().GetLevel() * prob;
			}
		}
		
		#region implemented abstract members of DifferentData
		
		public override string GetId ()
		{
			return id;
		}

		public override string GetName ()
		{
			return Localization.GetText(name);
		}

		public override string GetDescription ()
		{
			return Localization.GetText(description);
		}	
		
		/// <summary>
		/// Zero silver marks a gold-priced weapon; any other silver value marks a silver-priced
		/// one.
		/// </summary>
		public override MoneyType GetMoneyType()
		{
			if(silver == 0)
			{
				return MoneyType.gold;
			}
			else
			{
				return MoneyType.silver;
			}
		}
		
		public override int GetPrice()
		{
			if(GetMoneyType() == MoneyType.gold)
			{
				return gold;
			}
			else
			{
				return silver;
			}
		}
		
		public override GameObject GetIconPrefab ()
		{
			Utils.LoadPrefab(ref iconPrefab, iconPath);
			return iconPrefab;
		}
		#region IStoreElementData implementation
		public override StoreDataType GetStoreDataType ()
		{
			return StoreDataType.weapon;
		}

		#endregion
		#endregion
		
		public WeaponEffect GetEffect() { return effect; }
		
		public string GetInvitation()
		{
			return Localization.GetText(invitation);
		}
		
		
		public override Texture2D GetTexture ()
		{
			if(tex == null)
			{
				// The field stays null after a failed load, so the load runs again on the next
				// call.
				tex = (Texture2D)Resources.Load(texturePath, typeof(Texture2D));
			}
			
			return tex;
		}
		
	}
}
