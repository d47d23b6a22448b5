/*
 * Exposes one fixed resource path string through a static read-only property.
 */
namespace MIVIZA.Commerce
{
    public class ChartboostLIB
    {
        public static string DataPath { get { return "MIVIZA/SDK/Commerce/Chartboost/Data"; } }
    }
}
