/*
 * Exposes a fixed relative resource path as a static, read-only property.
 */
namespace MIVIZA.SocialNetwork {
	public class VkontakteLIB {
		public static string DataPath {
			get {
				return "MIVIZA/SDK/Social/NativeFacebook/Data";
			}
		}
	}
}
