/*
 * Exposes the Fortumo data folder path through a static read-only property.
 */
namespace MIVIZA.Store
{
	public class FortumoLIB
	{
		public static string DataPath { get { return "MIVIZA/SDK/Store/Fortumo/Data"; } }
	}
}
