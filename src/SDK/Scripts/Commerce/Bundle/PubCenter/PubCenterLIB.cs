/*
 * Exposes a PubCenter data path that, unlike the other bundles, is always empty.
 */
using UnityEngine;

namespace MIVIZA.Commerce
{
    public class PubCenterLIB
    {
        public static string DataPath { get { return string.Empty; } }
    }
}
