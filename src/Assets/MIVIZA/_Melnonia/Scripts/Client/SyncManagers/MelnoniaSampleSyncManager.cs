/*
 * Schedules full-screen and static ads for one configured commerce system plus promo content.
 * Start seeds and reads the cached XML and adds a MelnoniaSyncUpdater when updates are enabled, so
 * Init depends on Start having run first. Init either hands postUpdate to that updater or calls it
 * with the cached string. postUpdate builds the interstitial and static module lists, sets
 * isInitManager and fires the callback. Interstitials are picked on a call counter against each
 * module's ShowNext, and static content shown by showStatic is hidden after the next scene load.
 */
using System;
using System.Collections.Generic;
using MIVIZA.Client.Settings;
using MIVIZA.Common;
using UnityEngine;

namespace MIVIZA.Client.Melnonia
{
	public class MelnoniaSampleSyncManager : IManager
	{
		private COMMERCE_SYSTEM CommerceSyncSystem;

		private int countShowScene;

		private List<SyncParams> InterstutialSyncModules;

		private List<SyncParams> StaticSyncModules;

		private string commerce_xml = string.Empty;

		/// <summary>
		/// Created in Start only when sample updates are enabled; Init calls it in that case.
		/// </summary>
		private MelnoniaSyncUpdater u;

		private bool isShowStatic;

		private void Start()
		{
			if (!PlayerPrefs.HasKey("MELNONIA_COMMERCE_SETTINGS"))
			{
				var pref = Resources.Load<TextAsset>("MIVIZA/commerce_data").text;
				PlayerPrefs.SetString("MELNONIA_COMMERCE_SETTINGS", pref);
			}
			commerce_xml = PlayerPrefs.GetString("MELNONIA_COMMERCE_SETTINGS");
			if (ClientSettings.IsMelnoniaSampleUpdate)
			{
				u = gameObject.AddComponent<MelnoniaSyncUpdater>();
			}
		}

		public override void Init(Action callbackInit)
		{
			updateCallback = callbackInit;
			if (ClientSettings.IsMelnoniaSampleUpdate)
			{
				u.UpdateData(postUpdate);
			}
			else
			{
				postUpdate(commerce_xml);
			}
		}

		public void postUpdate(string commerceXml)
		{
			if (ClientSettings.IsMelnoniaSampleUpdate)
			{
				Destroy(GetComponent<MelnoniaSyncUpdater>());
			}
			InterstutialSyncModules = new List<SyncParams>();
			StaticSyncModules = new List<SyncParams>();
			MelnoniaCommerceParams melnoniaCommerceParams = null;
			if (ClientSettings.MelnoniaCommerceIntEnable)
			{
				CommerceSyncSystem = ClientSettings.MelnoniaSampleCommerceSys;
				List<MelnoniaCommerceParams> list = MelnoniaUtils.parseXMLCommerce(commerceXml);
				// Scans every entry without stopping, so if several match the configured system
				// with a non-zero show, the last one wins.
				foreach (MelnoniaCommerceParams melnoniaCommerceParams2 in list)
				{
					if (melnoniaCommerceParams2.key == CommerceSyncSystem && melnoniaCommerceParams2.show != 0)
					{
						melnoniaCommerceParams = melnoniaCommerceParams2;
					}
				}
				if (melnoniaCommerceParams != null)
				{
					// With show 3, Step is 3 and ShowNext is 4: the ad appears on the fifth
					// showInterstutial call, then on every third call after that.
					InterstutialSyncModules.Add(new SyncParams
					{
						ModuleID = MODULES.COMMERCE,
						ShowNext = melnoniaCommerceParams.show + 1,
						Step = melnoniaCommerceParams.show
					});
				}
				else
				{
					Debug.LogError("[Sample Sync Manager]: No commerce intеrstutial component ");
				}
			}
			if (ClientSettings.MelnoniaPromoIntEnable)
			{
				int promoInterstutialStep = MIVIZA_API.PromoInterstutialStep;
				if (promoInterstutialStep != -1)
				{
					InterstutialSyncModules.Add(new SyncParams
					{
						ModuleID = MODULES.PROMO,
						ShowNext = promoInterstutialStep + 1,
						Step = promoInterstutialStep
					});
				}
			}
			if (ClientSettings.MelnoniaCommerceStatEnable)
			{
				CommerceSyncSystem = ClientSettings.MelnoniaSampleCommerceSys;
				List<MelnoniaCommerceParams> list = MelnoniaUtils.parseXMLCommerce(commerceXml);
				// melnoniaCommerceParams still holds any match from the interstitial block, so
				// this scan can only replace it.
				foreach (MelnoniaCommerceParams melnoniaCommerceParams3 in list)
				{
					if (melnoniaCommerceParams3.key == CommerceSyncSystem && melnoniaCommerceParams3.show != 0)
					{
						melnoniaCommerceParams = melnoniaCommerceParams3;
					}
				}
				if (melnoniaCommerceParams != null)
				{
					StaticSyncModules.Add(new SyncParams
					{
						ModuleID = MODULES.COMMERCE,
						ShowNext = 0,
						Step = melnoniaCommerceParams.show
					});
				}
				else
				{
					Debug.LogError("[Sample Sync Manager]: No commerce static component ");
				}
			}
			if (ClientSettings.MelnoniaPromoStatEnable)
			{
				StaticSyncModules.Add(new SyncParams
				{
					ModuleID = MODULES.PROMO,
					ShowNext = 0,
					Step = 1
				});
			}
			isInitManager = true;
			updateCallback();
		}

		private void ResultShowCommerceBanner(bool result)
		{
			// Forwards the result of showing the static commerce banner, together with this
			// manager, to Client_API.
			Client_API.setMelnoniaShowStaticResult(this, result);
		}

		public void showInterstutial()
		{
			SyncParams nextModule = getNextModule();
			countShowScene++;
			if (nextModule == null)
			{
				return;
			}
			nextModule.ShowNext = countShowScene - 1 + nextModule.Step;
			switch (nextModule.ModuleID)
			{
			case MODULES.COMMERCE:
				MIVIZA_API.showCommerceInterstutial(CommerceSyncSystem, null);
				break;
			case MODULES.PROMO:
				MIVIZA_API.showPromoInterstutial();
				// The promo interval is read again after each show; a -1 removes the module so it
				// is never picked again.
				nextModule.Step = MIVIZA_API.PromoInterstutialStep;
				if (nextModule.Step == -1)
				{
					InterstutialSyncModules.Remove(nextModule);
				}
				break;
			}
		}

		public void showStatic()
		{
			foreach (SyncParams staticSyncModule in StaticSyncModules)
			{
				switch (staticSyncModule.ModuleID)
				{
				case MODULES.PROMO:
					MIVIZA_API.showPromoStatic();
					break;
				case MODULES.COMMERCE:
					// Only this manager's single commerce system is shown, with
					// ResultShowCommerceBanner as the result callback.
					MIVIZA_API.showCommerceStatic(CommerceSyncSystem, ResultShowCommerceBanner);
					break;
				}
			}
			isShowStatic = true;
		}

		private void OnLevelWasLoaded()
		{
			// After a scene load, hides static content only if showStatic ran since the last hide,
			// then clears the flag.
			if (isInitManager && isShowStatic)
			{
				foreach (SyncParams staticSyncModule in StaticSyncModules)
				{
					switch (staticSyncModule.ModuleID)
					{
					case MODULES.PROMO:
						MIVIZA_API.hidePromoStatic();
						break;
					case MODULES.COMMERCE:
						// Hides all commerce static banners at once rather than one system at a
						// time.
						MIVIZA_API.hideCommerceAllStatic();
						break;
					}
				}
				isShowStatic = false;
			}
		}

		private SyncParams getNextModule()
		{
			int index = 0;
			int nextIndex = -1;
			foreach (SyncParams interstutialSyncModule in InterstutialSyncModules)
			{
				// Due modules have ShowNext at or below the counter; the smallest ShowNext wins,
				// and ties keep the earlier entry.
				if (interstutialSyncModule.ShowNext <= countShowScene && (nextIndex == -1 || InterstutialSyncModules[nextIndex].ShowNext > interstutialSyncModule.ShowNext))
				{
					nextIndex = index;
				}
				index++;
			}
			if (nextIndex != -1)
			{
				// Moves the chosen module Step calls ahead; showInterstutial later sets the same
				// value after incrementing the counter.
				InterstutialSyncModules[nextIndex].ShowNext = countShowScene + InterstutialSyncModules[nextIndex].Step;
				return InterstutialSyncModules[nextIndex];
			}
			return null;
		}
	}
}
