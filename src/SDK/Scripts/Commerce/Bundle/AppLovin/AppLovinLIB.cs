/*
 * Supplies the relative folder path of the AppLovin bundle's data.
 */
namespace MIVIZA.Commerce
{
    public class AppLovinLIB
    {
        public static string DataPath { get { return "MIVIZA/SDK/Commerce/AppLovin/Data"; } }
    }
}
