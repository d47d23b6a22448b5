/*
 * Exposes a fixed resource path for the native Facebook data.
 */
namespace MIVIZA.SocialNetwork
{
	public class FacebookLIB
	{

		#region LIB CODE

		public static string DataPath
		{
			get { return "MIVIZA/SDK/Social/NativeFacebook/Data"; }
		}
		#endregion
	}
}
