/*
 * Maps PLATFORM values to display names. NamePlatforms lists them in the enum's order.
 */
namespace MIVIZA.Settings
{
	public static class MainAdvert
	{
		public static string[] NamePlatforms
		{
			get
			{
				// One slot per enum value. Casting the index back to PLATFORM relies on the values
				// running 0, 1, 2 and so on with no gaps.
				string[] names = new string[System.Enum.GetValues(typeof(PLATFORM)).Length];
				for (int i = 0; i < System.Enum.GetValues(typeof(PLATFORM)).Length; i++)
				{
					names[i] = getNamePlatform((PLATFORM)i);
				}
				return names;
			}
		}

		public static string getNamePlatform(PLATFORM platform)
		{
			switch (platform)
			{
				case PLATFORM.AMAZON_UNDERGROUND: return "AmazonUnderground";
				case PLATFORM.AMAZON: return "Amazon";
				case PLATFORM.GOOGLE_PLAY: return "GooglePlay";
				case PLATFORM.IOS: return "iOS";
				case PLATFORM.MAC: return "MacOS";
				case PLATFORM.NOOK: return "Nook";
				case PLATFORM.OPERA_PUB: return "OperaPub";
				case PLATFORM.TAMALAKI: return "Tamalaki";
				case PLATFORM.WP8: return "WindowsPhone";
				case PLATFORM.WSA: return "WindowsStore";
				case PLATFORM.STANDALONE: return "Standalone";
				// Any value not listed above gets a fixed fallback string.
				default: return "!!!Defoult Manager";
			}
		}
	}
}
