/*
 * Store and collection data for a charge element: a localized name and description, a
 * silver-or-gold price, a probability returned as given, and an icon prefab and texture loaded
 * when needed. It reports charge_element to the store, ChargeElement as its collection info type
 * and, through the base class, other as its inventory type.
 */
using UnityEngine;

namespace Veltafen.DataResources
{	
	public class ChargeElementData : DifferentData, ICollectionInfo
	{
		private string id;
		private string nameId;
		private string description;
		private int silver;
		private int gold;
		
		private string icon_path;
		private string texturePath;
		
		private GameObject icon;
		private Texture2D texture;
		
		private float prob;
		
		public ChargeElementData (string id, string nameId, string effect, string description, int silver, int gold, string icon_path, string texturePath, float prob)
		{
			this.id = id;
			this.nameId = nameId;
			this.description = description;
			this.silver = silver;
			this.gold = gold;
			this.icon_path = icon_path;
			
			this.texturePath = texturePath;
			
			this.prob = prob;
		}
		
		public float GetProb()
		{
			return prob;
		}
		
		#region implemented abstract members of DifferentData
		
		public override string GetId ()
		{
			return id;
		}
		
		public override string GetName ()
		{
			return Localization.GetText(nameId);
		}
		
		public override string GetDescription ()
		{
			// A null or empty description key yields an empty string instead of a lookup.
			if(!string.IsNullOrEmpty(description))
			{
				return Localization.GetText(description);
			}
			else
			{
				return string.Empty;
			}
		}
		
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
		
		/// <summary>
		/// Follows GetMoneyType: with silver 0 the gold value is returned, otherwise the silver
		/// value.
		/// </summary>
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
			// Unity's bool test on a GameObject is false both for null and for a destroyed object,
			// so either case triggers a reload.
			if(!icon)
			{
				Utils.LoadPrefab(ref icon, icon_path);
			}
			
			return icon;
		}
		
		
		public override Texture2D GetTexture ()
		{
			if(texture == null)
			{
				texture = (Texture2D)Resources.Load(texturePath, typeof(Texture2D));
			}
			return texture;
		}
		#region IStoreElementData implementation
		public override StoreDataType GetStoreDataType ()
		{
			return StoreDataType.charge_element;
		}
		#endregion
		#endregion
		#region ICollectionInfo implementation
		
		public CollectionInfoType GetInfoType ()
		{
			return CollectionInfoType.ChargeElement;
		}
		
		#endregion
	}
}
