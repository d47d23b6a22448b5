/*
 * Supplies one fixed path string for the Supersonic commerce data folder.
 */
using UnityEngine;

namespace MIVIZA.Commerce
{
    public class SuperSonicLIB
    {
        public static string DataPath { get { return "MIVIZA/SDK/Commerce/Supersonic/Data"; } }
    }
}
