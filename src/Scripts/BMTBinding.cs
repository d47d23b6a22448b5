/*
 * Static tracking entry points for game events such as pack and shop purchases, room completion,
 * tutorial steps, shares and player attributes. Nearly every method tests Application.platform
 * against the iPhone player and runs an empty block, so the call changes nothing on any platform.
 * Only AddPayingAmount and AddTotalTimeInGame do work: each adds its argument to a float kept in
 * PlayerPrefs. The class keeps no fields, so calls need no order and no setup.
 */
using UnityEngine;


/// <summary>
/// All members are static and the class has no fields, so every piece of persisted state lives in
/// PlayerPrefs.
/// </summary>
public class BMTBinding
{
	///-----------------------------------------
	/// COMMON FUNCTIONS
	///-----------------------------------------	
	public static void bmtTesting(int version_game, int player_level)
	{
		// bmtTesting takes version_game first and player_level second.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	/// <summary>
	/// Takes player_level before version_game, the reverse of bmtTesting; positional callers must
	/// match each method's own order.
	/// </summary>
	public static void TrackHotOffer(int player_level, int version_game)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	
	/// <summary>
	/// Same argument order as TrackHotOffer: player level first, then game version.
	/// </summary>
	public static void TrackHourBonus(int player_level, int version_game)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	
	public static void TrackRestartStory()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
	    }
	}
	
	///-----------------------------------------
	/// FUNCTIONS BUYING PACKS
	///-----------------------------------------
	
	public static void TrackBuyMoney(string name_packs, int version_game, float price, int level_user)
	{
		// For TrackBuyMoney, price is a float and the level comes last, unlike the pack methods
		// that take entry_point, version_game, player_level.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
        }
	}
	
	//Packs of Buxes
	public static void TrackBuyTinyBuxesPack(string entry_point, int version_game, int player_level)
	{
		// Pack methods from here through TrackBuyGiantCoinsPack share one signature (entry point,
		// game version, player level) and differ only by name; no pack size or currency value is
		// passed in.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuySmallBuxesPack(string entry_point, int version_game, int player_level)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuyMiddleBuxesPack(string entry_point, int version_game, int player_level)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuyRoyalBuxesPack(string entry_point, int version_game, int player_level)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuyGiantBuxesPack(string entry_point, int version_game, int player_level)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	//Packs of Coins
	public static void TrackBuyTinyCoinsPack(string entry_point, int version_game, int player_level)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuySmallCoinsPack(string entry_point, int version_game, int player_level)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuyMiddleCoinsPack(string entry_point, int version_game, int player_level)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuyRoyalCoinsPack(string entry_point, int version_game, int player_level)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuyGiantCoinsPack(string entry_point, int version_game, int player_level)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	///-----------------------------------------
	/// FUNCTIONS BUYING ITEMS OF SHOP
	///-----------------------------------------
	
	public static void TrackBuyOffer(string entry_point, string name, int version_game, int player_level)
	{
		// TrackBuyOffer has no price parameter; the shop methods that follow add an int price,
		// except TrackBuyOfferWithInstrument, whose price is a float.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuyFood(string entry_point, string name, int version_game, int player_level, int price)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuyPotion(string entry_point, string name, int version_game, int player_level, int price)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuyRoom(string entry_point, string name, int version_game, int player_level, int price)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuyInstrument(string entry_point, string name, int version_name, int player_level, int price)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuyOfferWithInstrument(string entry_point, string name, int version_game, int player_level, float price)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuyRareItem(string entry_point, string name, int version_game, int player_level, int price)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuyWeapon(string entry_point, string name, int version_game, int player_level, int price)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackBuyIngredient(string entry_point, string name, int version_game, int player_level, int price)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}

	public static void TrackCountryWithPayment()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	///-----------------------------------------
	/// FUNCTIONS COMPLETEING ROOMS
	///-----------------------------------------
	public static void TrackRoomCompleteLess20(string name, float time, int level_user)
	{
		// The four TrackRoomComplete methods take the same name, time and level; none compares
		// time with a threshold, so which one runs is decided entirely by the caller.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackRoomCompleteLess30(string name, float time, int level_user)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackRoomCompleteLess60(string name, float time, int level_user)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackRoomCompleteMore60(string name, float time, int level_user)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackUseButtonTakeGift(int price, int level_user)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackReloadPlayers(int price, int level_user)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackUseFood(string name, int version_game, int player_level)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackUseBonus(string name, int version_game, int player_level)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}

	public static void AddPayingAmount(float val)
	{
		// Reads the running total, with 0 as the default when the key has never been written, so
		// the first call stores val itself.
		float prevVal = PlayerPrefs.GetFloat("PAYING_AMOUNT", 0);
		// Example: a stored 4.99 plus a val of 0.99 gives 5.98; a negative val lowers the total,
		// since nothing checks the sign.
		prevVal += val;
		// SetFloat updates PlayerPrefs in memory; this method does not call PlayerPrefs.Save, so
		// the value reaches disk when Unity next saves preferences, such as on a normal quit.
		PlayerPrefs.SetFloat("PAYING_AMOUNT", prevVal);
	}
	
	/// <summary>
	/// Same read-add-write pattern as AddPayingAmount but under its own key, so the two totals
	/// never mix.
	/// </summary>
	public static void AddTotalTimeInGame(float val)
	{
		// A float holds whole numbers exactly only up to 16,777,216; beyond that, small additions
		// are rounded and may be lost.
		float	prevVal =	PlayerPrefs.GetFloat("TOTAL_TIME_IN_GAME", 0);
		prevVal			+= val;
		PlayerPrefs.SetFloat("TOTAL_TIME_IN_GAME", prevVal);
	}
	
	/// <summary>
	/// TrackEnterSearch, TrackEnterHall and TrackEnterMap take the room id first, then player level
	/// and game version.
	/// </summary>
	public static void TrackEnterSearch(int roomId, int player_level, int version_game)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackEnterHall(int roomId, int player_level, int version_game)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackEnterMap(int roomId, int player_level, int version_game)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	/// <summary>
	/// Tutorial tracking from here to TrackTutorialCollectionCharged takes only the player level
	/// and the game version, in that order.
	/// </summary>
	public static void TrackStartTutorial(int player_level, int version_game)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackTutorialFirstSearch(int player_level, int version_game)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackTutorialSecondSearch(int player_level, int version_game)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackTutorialCompleteBuyBonusQuest(int player_level, int version_game)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackTutorialCollectionCharged(int player_level, int version_game)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	/// <summary>
	/// The share methods take the entry point first, then level and version, the reverse of the
	/// pack methods' version-then-level order.
	/// </summary>
	public static void TrackShareFacebook(string entry_point, int player_level, int version_game)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackShareTwitter(string entry_point, int player_level, int version_game)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void TrackShareMail(string entry_point, int player_level, int version_game)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	/// <summary>
	/// Unlike the Track methods these take a single value; on every platform the call returns
	/// without using it.
	/// </summary>
	public static void SetNumberOfCoins(int val)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void SetNumberOfBuxes(int val)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void SetAge(int age)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	public static void SetGender(string gender)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
}
