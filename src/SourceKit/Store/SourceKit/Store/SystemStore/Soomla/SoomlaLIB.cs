/*
 * Exposes the Soomla data folder path through a static read-only property.
 */
namespace MIVIZA.Store
{
	public class SoomlaLIB
	{
		public static string DataPath { get { return "MIVIZA/SDK/Store/Soomla/Data"; } }
	}
}
