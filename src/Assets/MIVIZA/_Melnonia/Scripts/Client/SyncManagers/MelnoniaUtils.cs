/*
 * Turns the line-based commerce settings text into a list of parameter objects. Each line has its
 * spaces removed and is split on the show/part or show/order markers. The leading name is then
 * mapped through getComSystem, which turns a server name constant into a COMMERCE_SYSTEM value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MIVIZA.Common;
using UnityEngine;

namespace MIVIZA.Client.Melnonia
{
	public class MelnoniaUtils : MonoBehaviour
	{
		public const string serverAmazonSystem = "ad_amazon";

		public const string serverChartboostSystem = "ad_chartboost";

		public const string serverAppLovinSystem = "ad_applovin";

		public const string serverPubCenterSystem = "ad_pubcenter";

		private static Dictionary<string, int> ajv;

		public static List<MelnoniaCommerceParams> parseXMLCommerce(string commerceXML)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(commerceXML);
			MemoryStream stream = new MemoryStream(bytes);
			StreamReader streamReader = new StreamReader(stream);
			List<MelnoniaCommerceParams> list = new List<MelnoniaCommerceParams>();
			while (!streamReader.EndOfStream)
			{
				string text = streamReader.ReadLine();
				text = text.Replace(" ", string.Empty);
				string[] separator = new string[]
				{
					"{\"show\":",
					",\"part\":",
					"}"
				};
				string[] separator2 = new string[]
				{
					"{\"show\":",
					",\"order\":",
					"}"
				};
				string[] array;
				// A line containing "part" is split on the part markers, and any other line on the
				// order markers. For example, ad_amazon{"show":3,"part":50} splits into ad_amazon,
				// 3 and 50.
				if (text.IndexOf("part") == -1)
				{
					array = text.Split(separator2, StringSplitOptions.RemoveEmptyEntries);
				}
				else
				{
					array = text.Split(separator, StringSplitOptions.RemoveEmptyEntries);
				}
				// A line that does not yield exactly a name, a show value and a part or order
				// value is logged and skipped. A piece that is not numeric makes Convert.ToInt32
				// throw.
				if (array.Length == 3)
				{
					int show = Convert.ToInt32(array[1]);
					int pathProcent = Convert.ToInt32(array[2]);
					list.Add(new MelnoniaCommerceParams(getComSystem(array[0]), show, pathProcent));
				}
				else
				{
					Debug.LogError(text);
				}
			}
			return list;
		}

		private static COMMERCE_SYSTEM getComSystem(string serverName)
		{
			switch (serverName)
			{
			case serverAmazonSystem:
				return COMMERCE_SYSTEM.AD_AMAZON;
			case serverChartboostSystem:
				return COMMERCE_SYSTEM.CHARTBOOST;
			case serverAppLovinSystem:
				return COMMERCE_SYSTEM.APP_LOVIN;
			case serverPubCenterSystem:
				return COMMERCE_SYSTEM.CENTER_PUB;
			// An unknown server name maps to NONE instead of failing.
			default:
				return COMMERCE_SYSTEM.NONE;
			}
		}
	}
}
