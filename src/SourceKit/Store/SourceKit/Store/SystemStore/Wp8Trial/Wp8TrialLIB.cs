/*
 * Exposes the Wp8Trial data folder path through a static read-only property.
 */
namespace MIVIZA.Store
{
	public class Wp8TrialLIB
	{
		public static string DataPath { get { return "MIVIZA/SDK/Store/Wp8Trial/Data"; } }
	}
}
