/*
 * Exposes the OpenIAB data folder path through a static read-only property.
 */
namespace MIVIZA.Store
{
	public class OpenIABLIB
	{
		public static string DataPath { get { return "MIVIZA/SDK/Store/OpenIAB/Data"; } }
	}
}
