/*
 * Supplies the fixed Adsorb connector SDK data folder returned by SystemsAdvert.getDataPathSystem.
 */
using UnityEngine;

namespace MIVIZA.Commerce
{
    public class AdsorbConnectorLIB
    {
        public static string DataPath
        {
            get
            {
                return "MIVIZA/SDK/Commerce/AdsorbConnector/Data";
            }
        }
    }
}
