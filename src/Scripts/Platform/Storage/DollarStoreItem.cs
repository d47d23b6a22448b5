/*
 * A dollar pack that pays gold, doubled while its discount is active, plus an optional silver bank
 * bonus. Its flags start from the XML values, and StockRefresh updates them from the live
 * promotion state.
 */
using UnityEngine;

namespace Veltafen
{
	public class DollarStoreItem : GameStoreItem {

		private int addition;
		private bool bestChoice;
		private bool mostPopular;
		private bool isDiscount;
		private bool isDiscountFactor;
		private bool isBankBonus;
		private int bankBonus;

		/// <summary>
		/// A discount-flagged pack starts out discounted, and any nonzero bank_bonus starts with
		/// the bonus enabled.
		/// </summary>
		public DollarStoreItem(string id, string storeId, int baseCount, int addition, string realPrice, bool bc, bool mp , bool dc, int bank_bonus ) : base(id, GameStoreItemType.dollar, storeId, realPrice, baseCount, true) {
			this.addition = addition;

			bestChoice = bc;
			mostPopular = mp;
			isDiscountFactor = dc;
			if (isDiscountFactor) {
				isDiscount = true;
			}
			else {
				isDiscount = false;
			}

			bankBonus = bank_bonus;
			if( bankBonus != 0)
			{
				isBankBonus = true;
			}
			else
			{
				isBankBonus = false;
			}
		}

		public int GetAddition(){
			return addition;
		}
		
		public int GetTotalCount(){
			return amount + addition;
		}

		public bool IsBestChoice() {
			return bestChoice;
		}
		
		public bool IsMostPopular () {
			return mostPopular;
		}

		public bool IsDiscount () {
			return isDiscount;
		}

		public bool IsBankBonus () {
			return isBankBonus;
		}

		public int BankBonus{
			get{ return bankBonus;}
		}

		/// <summary>
		/// Only discount-flagged packs follow the live discount. bankBonus is replaced unless it is
		/// -1, and a pack whose bonus is zero never turns the bonus on.
		/// </summary>
		public override void StockRefresh (StockData data)
		{
			if( isDiscountFactor ) 
			{
				isDiscount = data.isDiscount;
			}
			if (data.bankBonus !=-1 ) 
			{
				bankBonus = data.bankBonus;
			}
			if( bankBonus != 0)
			{
				isBankBonus = data.isBonus;
			}
			
		}

		/// <summary>
		/// Example: amount 50, addition 10 and an active discount give 120 gold, plus bankBonus
		/// silver when the bonus is enabled.
		/// </summary>
		public override void Give (){
			int counter=0;
			int total = GetTotalCount ();
			if (isDiscount) {
				total*= 2;
				counter++;
			}
			
			Game.GetPlayerStats().AddGold(total, false);
			
			if (isBankBonus)
			{
				Game.GetPlayerStats().AddSilver( bankBonus, false );
				counter +=2;
			}
		}

    }
}
