/*
 * Supplies the relative folder path of this bundle's data assets.
 */
namespace MIVIZA.Commerce
{
    public class AmazonNativeAdLIB
    {
        public static string DataPath { get { return "MIVIZA/SDK/Commerce/AmazonNativeAd/Data"; } }
    }
}
