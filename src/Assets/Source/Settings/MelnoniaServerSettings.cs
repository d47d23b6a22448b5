/*
 * Exposes static values for the statistics server. The first read loads the MelnoniaServerSettings
 * asset from Resources and caches it. namePlatform and nameStore both return the current
 * platform's name from MainAdvert.
 */
using UnityEngine;

namespace MIVIZA.Settings
{
	/// <summary>
	/// Параметры игры, которые клиент передает серверу статистики Melnonia
	/// </summary>
	public class MelnoniaServerSettings : ScriptableObject
	{
		private const string melnoniaSettingsAssetName = "MelnoniaServerSettings";

		private static MelnoniaServerSettings instance;

		[SerializeField]
		private string gameID = "sherlock";
		[SerializeField]
		private string paidType = "free";
		[SerializeField]
		private string versionGame = "1.0.0";

		private static MelnoniaServerSettings Instance
		{
			get
			{
				if (instance == null)
				{
					instance = Resources.Load(melnoniaSettingsAssetName) as MelnoniaServerSettings;
					// Without the asset, a fresh instance holding the field defaults is created
					// and cached, so the load is not retried.
					if (instance == null)
					{
						instance = CreateInstance<MelnoniaServerSettings>();
					}
				}
				return instance;
			}
		}

		public static string GameID { get { return Instance.gameID; } }
		public static string PaidType { get { return Instance.paidType; } }
		public static string VersionGame { get { return Instance.versionGame; } }
		public static string namePlatform { get { return MainAdvert.getNamePlatform(MainSettings.CurrentPlatform); } }
		public static string nameStore { get { return MainAdvert.getNamePlatform(MainSettings.CurrentPlatform); } }
	}
}
