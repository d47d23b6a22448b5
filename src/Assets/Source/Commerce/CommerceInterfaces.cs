/*
 * Contracts for four commerce display systems. Each has a fetched flag, a fetch call and a show
 * call. Interstitial and static shows report their result through a bool callback, and the offer
 * wall reports credits through setAddCredites.
 */
using UnityEngine.Events;

namespace MIVIZA.Commerce
{
	public interface IInterstutialSystem
	{
		bool isFetchedInterstutial { get; }
		void fetchInterstutial();
		void showInterstutial(UnityAction<bool> result);
	}

	public interface IStaticSystem
	{
		bool IsFetchedStatic { get; }
		void fetchStatic();
		void showStatic(UnityAction<bool> result);
		void hideStatic();
	}

	public interface IOfferSystem
	{
		bool isFetchedOffer { get; }
		void fetchOffer(int typeOffer);
		void showOffer(OfferData data);
	}

	public interface IOfferWallSystem
	{
		bool isFetchedOfferWall { get; }
		void fetchOfferWall();
		void showOfferWall();
		void setAddCredites(UnityAction<int> addCredites);
	}
}
