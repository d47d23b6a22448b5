/*
 * Builds a schedule of full-screen and static ad modules from commerce XML, either cached or
 * freshly fetched, then serves those modules on demand. Init seeds PlayerPrefs from a bundled text
 * asset when nothing is cached. It then either hands postUpdate to a MelnoniaSyncUpdater or calls
 * postUpdate directly with the cached string. postUpdate fills the module lists and the weighted
 * commerce list, sets isInitManager and fires the stored callback. showInterstutial advances a
 * call counter and takes whichever module getNextModule finds due, while static modules are shown
 * by showStatic and hidden again after the next scene load.
 */
using System;
using System.Collections.Generic;
using MIVIZA.Client.Settings;
using MIVIZA.Common;
using UnityEngine;

namespace MIVIZA.Client.Melnonia
{
	public class MelnoniaComplexSyncManager : IManager
	{
		/// <summary>
		/// Sum of pathProcent over every accepted interstitial commerce entry; it is the upper
		/// bound of the weighted roll in NextCommerceSyncSystem.
		/// </summary>
		private int commonOrder;

		private List<MelnoniaCommerceParams> commerceSyncSystemIntList;

		private List<COMMERCE_SYSTEM> commerceSyncSystemStatList;

		private int countShowScene;

		private List<SyncParams> interstutialSyncModules;

		private List<SyncParams> staticSyncModules;

		private bool isShowStatic;

		public override void Init(Action callbackInit)
		{
			// Seeds the cache on first run, so postUpdate always has an XML string to parse when
			// no update is fetched.
			if (!PlayerPrefs.HasKey("MELNONIA_COMMERCE_SETTINGS"))
			{
				var pref = Resources.Load<TextAsset>("MIVIZA/commerce_data").text;
				PlayerPrefs.SetString("MELNONIA_COMMERCE_SETTINGS", pref);
			}
			updateCallback = callbackInit;
			if (ClientSettings.IsMelnoniaComplexUpdate)
			{
				MelnoniaSyncUpdater melnoniaSyncUpdater = gameObject.AddComponent<MelnoniaSyncUpdater>();
				// The updater receives postUpdate as its callback, so initialisation finishes only
				// when that callback runs; the direct call below is skipped.
				melnoniaSyncUpdater.UpdateData(postUpdate);
                return;
			}
			postUpdate(PlayerPrefs.GetString("MELNONIA_COMMERCE_SETTINGS"));
		}

		public void postUpdate(string commerceXml)
		{
			if (ClientSettings.IsMelnoniaComplexUpdate)
			{
				Destroy(GetComponent<MelnoniaSyncUpdater>());
			}
			interstutialSyncModules = new List<SyncParams>();
			staticSyncModules = new List<SyncParams>();
			commerceSyncSystemIntList = new List<MelnoniaCommerceParams>();
			commerceSyncSystemStatList = new List<COMMERCE_SYSTEM>();
			if (ClientSettings.MelnoniaCommerceIntEnable)
			{
				List<COMMERCE_SYSTEM> melnoniaComplexCommerceInt = ClientSettings.MelnoniaComplexCommerceInt;
				List<MelnoniaCommerceParams> list = MelnoniaUtils.parseXMLCommerce(commerceXml);
				int maxShow = 0;
				foreach (MelnoniaCommerceParams melnoniaCommerceParams in list)
				{
					MelnoniaCommerceParams temp = melnoniaCommerceParams;
					// An entry is kept only if its key is one of the configured systems and its
					// show value is non-zero.
					if (melnoniaComplexCommerceInt.Exists((COMMERCE_SYSTEM x) => x.Equals(temp.key)) && temp.show != 0)
					{
						commerceSyncSystemIntList.Add(temp);
						commonOrder += temp.pathProcent;
						if (temp.show > maxShow)
						{
							maxShow = temp.show;
						}
					}
				}
				if (commerceSyncSystemIntList.Count != 0)
				{
					// The commerce interstitial uses the largest show value as its interval. With
					// show values 2 and 3, Step is 3 and ShowNext is 4, so the first one appears
					// on the fifth showInterstutial call.
					interstutialSyncModules.Add(new SyncParams
					{
						ModuleID = MODULES.COMMERCE,
						ShowNext = maxShow + 1,
						Step = maxShow
					});
				}
				else
				{
					Debug.LogError("[Complex Sync Manager]: No commerce intеrstutial component ");
				}
			}
			if (ClientSettings.MelnoniaPromoIntEnable)
			{
				int promoInterstutialStep = MIVIZA_API.PromoInterstutialStep;
				if (promoInterstutialStep != -1)
				{
					interstutialSyncModules.Add(new SyncParams
					{
						ModuleID = MODULES.PROMO,
						ShowNext = MIVIZA_API.PromoInterstutialStep + 1,
						Step = MIVIZA_API.PromoInterstutialStep
					});
				}
			}
			if (ClientSettings.MelnoniaCommerceStatEnable)
			{
				List<COMMERCE_SYSTEM> melnoniaComplexCommerceStat = ClientSettings.MelnoniaComplexCommerceStat;
				List<MelnoniaCommerceParams> list = MelnoniaUtils.parseXMLCommerce(commerceXml);
				int maxShow = 0;
				foreach (MelnoniaCommerceParams melnoniaCommerceParams2 in list)
				{
					MelnoniaCommerceParams temp = melnoniaCommerceParams2;
					if (melnoniaComplexCommerceStat.Exists((COMMERCE_SYSTEM x) => x.Equals(temp.key)) && temp.show != 0)
					{
						commerceSyncSystemStatList.Add(temp.key);
						if (temp.show > maxShow)
						{
							maxShow = temp.show;
						}
					}
				}
				if (commerceSyncSystemStatList.Count != 0)
				{
					staticSyncModules.Add(new SyncParams
					{
						ModuleID = MODULES.COMMERCE,
						ShowNext = 0,
						Step = maxShow
					});
				}
				else
				{
					Debug.LogError("[Sample Sync Manager]: No commerce static component ");
				}
			}
			if (ClientSettings.MelnoniaPromoStatEnable)
			{
				staticSyncModules.Add(new SyncParams
				{
					ModuleID = MODULES.PROMO,
					ShowNext = 0,
					Step = 1
				});
			}
			isInitManager = true;
			updateCallback();
		}

		public COMMERCE_SYSTEM NextCommerceSyncSystem
		{
			get
			{
				UnityEngine.Debug.Log(commonOrder);
				// Weighted pick. With pathProcent 30 and 70, commonOrder is 100; a roll of 45
				// fails 45 < 30, drops to 15, then passes 15 < 70, choosing the second system.
				int roll = UnityEngine.Random.Range(0, commonOrder);
				UnityEngine.Debug.Log(roll);
				for (int i = 0; i < commerceSyncSystemIntList.Count; i++)
				{
					if (roll < commerceSyncSystemIntList[i].pathProcent)
					{
						return commerceSyncSystemIntList[i].key;
					}
					roll -= commerceSyncSystemIntList[i].pathProcent;
				}
				return commerceSyncSystemIntList[0].key;
			}
		}

		public void showInterstutial()
		{
			SyncParams nextModule = getNextModule();
			countShowScene++;
			if (nextModule == null)
			{
				return;
			}
			// Gives the same value getNextModule just stored, since the counter rose by one in
			// between: a module picked at 4 with Step 3 gets ShowNext 7 either way.
			nextModule.ShowNext = countShowScene - 1 + nextModule.Step;
			switch (nextModule.ModuleID)
			{
			case MODULES.COMMERCE:
			{
				COMMERCE_SYSTEM sys = NextCommerceSyncSystem;
				MIVIZA_API.showCommerceInterstutial(sys, null);
				break;
			}
			case MODULES.PROMO:
				MIVIZA_API.showPromoInterstutial();
				// The promo interval is read again after each show, so it can change between
				// displays.
				nextModule.Step = MIVIZA_API.PromoInterstutialStep;
				if (nextModule.Step == -1) interstutialSyncModules.Remove(nextModule); // no banner left: as at the start, no promo module
				break;
			}
		}

		public void showStatic()
		{
			foreach (SyncParams staticSyncModule in staticSyncModules)
			{
				switch (staticSyncModule.ModuleID)
				{
				case MODULES.PROMO:
					MIVIZA_API.showPromoStatic();
					break;
				case MODULES.COMMERCE:
					MIVIZA_API.showCommerceAllStatic();
					break;
				}
			}
			isShowStatic = true;
		}

		private void OnLevelWasLoaded()
		{
			// Runs after each scene load and hides content only if showStatic ran since the last
			// hide, then clears the flag.
			if (isInitManager && isShowStatic)
			{
				foreach (SyncParams staticSyncModule in staticSyncModules)
				{
					switch (staticSyncModule.ModuleID)
					{
					case MODULES.PROMO:
						MIVIZA_API.hidePromoStatic();
						break;
					case MODULES.COMMERCE:
						// Commerce static banners are hidden one system at a time from the stat
						// list, while showStatic shows them with a single call.
						foreach (COMMERCE_SYSTEM commerceSyncSystemStat in commerceSyncSystemStatList)
						{
							MIVIZA_API.hideCommerceStatic(commerceSyncSystemStat);
						}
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
			foreach (SyncParams interstutialSyncModule in interstutialSyncModules)
			{
				// Among due modules (ShowNext at or below the counter), the one with the smallest
				// ShowNext wins; on a tie the earlier entry is kept because the comparison is
				// strict.
				if (interstutialSyncModule.ShowNext <= countShowScene && (nextIndex == -1 || interstutialSyncModules[nextIndex].ShowNext > interstutialSyncModule.ShowNext))
				{
					nextIndex = index;
				}
				index++;
			}
			if (nextIndex != -1)
			{
				// Reschedules the chosen module Step calls ahead before returning it; null is
				// returned when no module is due.
				interstutialSyncModules[nextIndex].ShowNext = countShowScene + interstutialSyncModules[nextIndex].Step;
				return interstutialSyncModules[nextIndex];
			}
			return null;
		}
	}
}
