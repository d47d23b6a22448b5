/*
 * Supplies one fixed path string for the NativeX commerce data folder.
 */
using UnityEngine;

namespace MIVIZA.Commerce
{
    public class NativeXLIB
    {
        public static string DataPath { get { return "MIVIZA/SDK/Commerce/NativeX/Data"; } }

    }
}
