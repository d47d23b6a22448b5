/*
 * Enumerations shared by the framework modules: target platforms, module kinds, error kinds and
 * statistic event kinds.
 */
namespace MIVIZA
{
	public enum PLATFORM
	{
		NONE,
		GOOGLE_PLAY,
		AMAZON,
		AMAZON_UNDERGROUND,
		TAMALAKI,
		NOOK,
		OPERA_PUB,
		IOS,
		MAC,
		WP8,
		WSA,
		STANDALONE
	}
}

namespace MIVIZA.Common
{
	public enum MODULES
	{
		PROMO,
		COMMERCE,
		STORE,
		SOCIAL
	}

	public enum ERROR
	{
		TIME,
		CONNECTION,
		LOAD_PROMO_XML,
		PROMO_TEXTURE
	}

	public enum STAT_TYPE
	{
		CLICK_PROMO,
		BUY_PURCHARES
	}
}
