/*
 * Holds the bank, tool and pause offer lists as given and finds packs in the bank and tool lists
 * by pack id or app store id. Each lookup is a linear scan that returns the first match in list
 * order, or null when nothing matches. With duplicate ids only the earliest pack is found.
 */
using System.Collections.Generic;

namespace Veltafen.DataResources
{
	public class OfferPacksManager
	{
		private List<OfferPack> bankOffers;
		private List<OfferPack> toolOffers;
		private List<OfferPack> pauseOffers;
		
		public OfferPacksManager (List<OfferPack> bankOffers, List<OfferPack> toolOffers, List<OfferPack> pauseOffers)
		{
			this.bankOffers = bankOffers;
			this.toolOffers = toolOffers;
			this.pauseOffers = pauseOffers;
		}
		
		public List<OfferPack> GetBankOffers() { return bankOffers; }
		
		public List<OfferPack> GetToolOffers() { return toolOffers; }
		
		public List<OfferPack> GetPauseOffers() { return pauseOffers; }
		
		public OfferPack GetToolOffer(string offerId)
		{
			foreach(OfferPack pack in toolOffers)
			{
				if(offerId == pack.GetOfferPackId())
				{
					return pack;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Matches on the store id rather than the pack id; string == compares ordinally, so case
		/// must match exactly.
		/// </summary>
		public OfferPack GetToolOfferByAppleId(string storeId)
		{
			foreach(OfferPack pack in toolOffers)
			{
				if(pack.GetAppStoreId() == storeId)
				{
					return pack;
				}
			}
			
			return null;
		}
		
		public OfferPack GetBankOfferByAppleId(string storeId)
		{
			foreach(OfferPack pack in bankOffers)
			{
				if(pack.GetAppStoreId() == storeId)
				{
					return pack;
				}
			}
			
			return null;
		}
		
		public OfferPack GetBankOffer(string offerId)
		{
			foreach(OfferPack pack in bankOffers)
			{
				if(pack.GetOfferPackId() == offerId)
				{
					return pack;
				}
			}
			
			return null;
		}
	}
}
