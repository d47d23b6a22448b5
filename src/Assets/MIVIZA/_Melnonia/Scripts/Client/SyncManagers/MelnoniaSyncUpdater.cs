/*
 * Fetches commerce settings text from a stats server and passes it to a caller's callback, using
 * the copy saved in PlayerPrefs when the request fails or is slow. UpdateData builds the request
 * URL and starts the download coroutine, which in turn starts a three-second timer coroutine. Both
 * coroutines share completeConnect: whichever finishes first calls the callback, and the other one
 * skips it.
 */
using System.Collections;
using MIVIZA.Client.Settings;
using UnityEngine;
using System;

namespace MIVIZA.Client.Melnonia
{
	public class MelnoniaSyncUpdater : MonoBehaviour
	{
		private Action<string> updateCallback;

		private string commerceXml;

		private string requestURL;

		protected int completeConnect;

		public static string GetCommerceSettings(MelnoniaServerParams param)
		{
			string text = "http://stats.example/app/stats.php?cmd=get_config";
			text += "&udid=";
            text += SystemInfo.deviceUniqueIdentifier;
			text += "&platform=";
			text += param.RequestPlatform;
			text += "&store=";
			text += param.RequestStore;
			text += "&game_type=";
			text += param.RequestPaidType;
			text += "&game_id=";
			text += param.RequestGameID;
			text += "&version=";
			text += param.RequestVersion;
			return text;
		}

		public void UpdateData(Action<string> callback)
		{
			updateCallback = callback;
			requestURL = GetCommerceSettings(ClientSettings.MelnoniaStatisticParam);
			StartCoroutine(downloadListCommerce());
		}

		private IEnumerator downloadListCommerce()
		{
			StartCoroutine(cor_getStartConnectTime(3));
			WWW page = new WWW(requestURL);
			yield return page;
			// An empty response is treated like a failed request.
			if (page.error == null && page.text != string.Empty)
			{
				PlayerPrefs.SetString("MELNONIA_COMMERCE_SETTINGS", page.text);
				// When the timer has already fired (1), the fresh text is still cached but the
				// callback is not called again. For example, a response that arrives after 5
				// seconds is only stored for the next run.
				if (completeConnect != 1)
				{
					completeConnect = 2;
					updateCallback(page.text);
				}
			}
			else if (completeConnect != 1)
			{
				completeConnect = 2;
				updateCallback(PlayerPrefs.GetString("MELNONIA_COMMERCE_SETTINGS"));
			}
		}

		protected IEnumerator cor_getStartConnectTime(int time)
		{
			// This reset happens before the download begins, because StartCoroutine runs the
			// coroutine up to its first yield. So 0 means the request is still pending.
			completeConnect = 0;
			yield return new WaitForSeconds(time);
			if (completeConnect != 2)
			{
				completeConnect = 1;
				updateCallback(PlayerPrefs.GetString("MELNONIA_COMMERCE_SETTINGS"));
			}
		}
	}
}
