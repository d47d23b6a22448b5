/*
 * A coin pack that pays silver, doubled while its discount is active, plus an optional gold bank
 * bonus. Its flags start from the XML values, and StockRefresh updates them from the live
 * promotion state.
 */
using UnityEngine;

namespace Veltafen
{
    public class CoinStoreItem : GameStoreItem
    {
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
		public CoinStoreItem(string id, string storeId, int baseCount, int addition, string realPrice, bool bc, bool mp , bool dc, int bank_bonus ) : base(id, GameStoreItemType.coins, storeId, realPrice, baseCount, true) {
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
			} else {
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
		/// Example: amount 100, addition 20 and an active discount give 240 silver, plus bankBonus
		/// gold when the bonus is enabled.
		/// </summary>
		public override void Give (){
			int total = GetTotalCount ();
			if (isDiscount) {
				total *= 2;
			}
            Game.GetPlayerStats().AddSilver(total, false);
            if (isBankBonus)
            {
                Game.GetPlayerStats().AddGold( bankBonus, false );
            }
        }

    }
}
