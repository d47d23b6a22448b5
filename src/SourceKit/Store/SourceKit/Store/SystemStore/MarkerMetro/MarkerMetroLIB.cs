/*
 * Exposes the MarkerMetro data folder path through a static read-only property.
 */
namespace MIVIZA.Store
{
	public class MarkerMetroLIB
	{
		public static string DataPath { get { return "MIVIZA/SDK/Store/MarkerMetro/Data"; } }
	}
}
