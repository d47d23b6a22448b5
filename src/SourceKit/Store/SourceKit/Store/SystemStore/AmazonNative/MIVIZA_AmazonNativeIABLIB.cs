/*
 * Fixed resource path for the native Amazon system's data.
 */
using UnityEngine;

namespace MIVIZA.Store
{
	public class AmazonNativeIABLIB
	{
		public static string DataPath {get {return "MIVIZA/SDK/Store/NativeAmazon/Data";}}

	}
}
