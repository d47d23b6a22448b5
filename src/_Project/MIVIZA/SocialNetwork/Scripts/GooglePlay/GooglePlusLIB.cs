/*
 * Exposes a fixed resource path, the same one FacebookLIB returns.
 */
namespace MIVIZA.SocialNetwork
{
	public class GooglePlusLIB
	{
		public static string DataPath
		{
			get { return "MIVIZA/SDK/Social/NativeFacebook/Data"; }
		}
	}
}
