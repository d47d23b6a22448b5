/*
 * exposes static calls into the MIVIZA framework and routes each one to a module that has finished
 * initializing. Modules come up one at a time: initModules queues every MODULES value, each module
 * with settings for the current platform is created and inited, and only its Init callback stores
 * it and starts the next. When the queue is empty the client's managers are set up and isInit
 * turns true. Every public call finds its module through getModule, which also creates the client
 * object when it is missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using MIVIZA;
using MIVIZA.Common;
using MIVIZA.Commerce;
using MIVIZA.Commerce.Settings;
using MIVIZA.Promo;
using MIVIZA.Store;
using MIVIZA.Settings;
using MIVIZA.SocialNetwork;
using MIVIZA.SocialNetwork.Settings;
using MIVIZA.Client.Settings;

/// <summary>
/// Точка доступа игры к фрэймворку MIVIZA. При первом обращении создает объект "MIVIZA" (Client_API),
/// который поднимает модули текущей платформы (MainSettings.CurrentPlatform), затем менеджеров клиента.
/// Вызов модуля или системы, которых нет, ничего не делает.
/// </summary>
public static class MIVIZA_API
{
	/// <summary>
	/// PlayerPrefs key whose absence marks a first run; it is written only after every module has
	/// finished Init
	/// </summary>
	private const string firstInitKey = "MIVIZA_FIRST_INIT";

	private static Client_API client;
	private static Dictionary<MODULES, IModule> modules;
	private static List<MODULES> initQueue;
	private static StatisticSystem statistic;
	private static PLATFORM platform;
	private static bool isFirstInit;
	private static bool isInit;

	private static Client_API Client
	{
		get
		{
			// Unity's bool conversion is false for a destroyed object too, so a destroyed client
			// is replaced by a new GameObject with an empty module map and isInit reset
			if (!client)
			{
				isInit = false;
				modules = new Dictionary<MODULES, IModule>();
				client = new GameObject("MIVIZA").AddComponent<Client_API>();
			}
			return client;
		}
	}

	public static bool IsInitAsset
	{
		// reading this creates the client if needed; it turns true only in the managers' callback
		get { return Client != null && isInit; }
	}

	#region Init

	internal static void initModules()
	{
		platform = MainSettings.CurrentPlatform;
		isFirstInit = !PlayerPrefs.HasKey(firstInitKey);
		statistic = new StatisticSystem();
		// Enum.GetValues lists the members sorted by value, which fixes the init order
		initQueue = new List<MODULES>((MODULES[])Enum.GetValues(typeof(MODULES)));
		initNextModule();
	}

	private static void initNextModule()
	{
		while (initQueue.Count > 0)
		{
			MODULES id = initQueue[0];
			initQueue.RemoveAt(0);

			ModuleSettings settings = ModuleUtility.getModuleSettings(id, platform);
			// a module without settings for this platform is skipped and never reaches the map, so
			// calls meant for it do nothing
			if (settings == null) continue;

			IModule module = ModuleUtility.getModule(id);
			module.gameObject.name = ModuleUtility.getNameModule(id);
			module.CreateModule(statistic, settings);
			if (isFirstInit)
			{
				module.FirstInitModule(settings);
			}
			// the loop ends with a return, so the next module starts only from this callback; a
			// module that never calls back halts init, and isInit stays false
			module.Init(() =>
			{
				// the module enters the map only now, so getModule returns null while its Init is
				// still running
				modules.Add(id, module);
				initNextModule();
			});
			return;
		}

		if (isFirstInit)
		{
			// set only after all modules, so a run that stops midway counts as a first run again
			// next time
			PlayerPrefs.SetInt(firstInitKey, 1);
		}
		client.initManagers(ClientSettingsGetter.getSettings(platform), () =>
		{
			isInit = true;
			Debug.Log("<color=green>MIVIZA: complete initialisation. Modules = " + modules.Count + "</color>");
		});
	}

	private static T getModule<T>(MODULES id) where T : IModule
	{
		IModule module;
		if (Client != null && modules.TryGetValue(id, out module) && module != null)
		{
			// null also when the stored module is not a T
			return module as T;
		}
		return null;
	}

	public static void setActiveAction(ACTION action, bool active)
	{
		Client.setActiveAction(action, active);
	}

	#endregion

	#region Social

	private static SocialNetworkController getSocial(SOCIAL_NETWORK_SYSTEM type)
	{
		// a network not listed in the settings returns null even when the social module is up
		if (!SocialNetworkSettings.SocialSystems.Contains(type)) return null;
		return getModule<SocialNetworkController>(MODULES.SOCIAL);
	}

	public static void SocialNetworkLogIn(UnityAction callback, SOCIAL_NETWORK_SYSTEM type)
	{
		SocialNetworkController social = getSocial(type);
		// when no controller is found the callback is never invoked, so callers must not wait on
		// it
		if (social != null) social.LogIn(callback, type);
	}

	public static void SocialNetworkLogOut(SOCIAL_NETWORK_SYSTEM type)
	{
		SocialNetworkController social = getSocial(type);
		if (social != null) social.LogOut(type);
	}

	public static void SocialNetworkPostMessage(string message, UnityAction<bool> result, string caption, SOCIAL_NETWORK_SYSTEM type)
	{
		SocialNetworkController social = getSocial(type);
		if (social != null) social.postMessage(message, result, caption, type);
	}

	#endregion

	#region Commerce

	private static CommerceController getCommerce(COMMERCE_SYSTEM sys, COMMERCE_FUNC func)
	{
		Dictionary<COMMERCE_SYSTEM, List<COMMERCE_FUNC>> dict = CommerceSettings.DictCommerceSystem;
		// both the system and the requested function must be listed in
		// CommerceSettings.DictCommerceSystem; otherwise result callbacks below are never called
		if (!dict.ContainsKey(sys) || !dict[sys].Contains(func)) return null;
		return getModule<CommerceController>(MODULES.COMMERCE);
	}

	public static void showCommerceInterstutial(COMMERCE_SYSTEM sys, UnityAction<bool> result)
	{
		CommerceController commerce = getCommerce(sys, COMMERCE_FUNC.INTERSTUTIAL);
		if (commerce != null) commerce.showInterstutialBanner(sys, result);
	}

	public static void showCommerceStatic(COMMERCE_SYSTEM sys, UnityAction<bool> result)
	{
		CommerceController commerce = getCommerce(sys, COMMERCE_FUNC.STATIC);
		if (commerce != null) commerce.showStaticBanner(sys, result);
	}

	public static void hideCommerceStatic(COMMERCE_SYSTEM sys)
	{
		CommerceController commerce = getCommerce(sys, COMMERCE_FUNC.STATIC);
		if (commerce != null) commerce.hideStaticBanner(sys);
	}

	public static void showCommerceAllStatic()
	{
		// the all-banner calls skip the per-system check and need only the commerce module
		CommerceController commerce = getModule<CommerceController>(MODULES.COMMERCE);
		if (commerce != null) commerce.showAllStaticBanner();
	}

	public static void hideCommerceAllStatic()
	{
		CommerceController commerce = getModule<CommerceController>(MODULES.COMMERCE);
		if (commerce != null) commerce.hideAllStaticBanner();
	}

	public static void showCommerceOfferWall(COMMERCE_SYSTEM sys)
	{
		CommerceController commerce = getCommerce(sys, COMMERCE_FUNC.MULTIOFFER);
		if (commerce != null) commerce.showOfferWall(sys);
	}

	public static void setRewardWallAction(UnityAction<int> addCredites)
	{
		CommerceController commerce = getModule<CommerceController>(MODULES.COMMERCE);
		if (commerce != null) commerce.setRewardAction(addCredites);
	}

	#endregion

	#region Promo

	public static int PromoInterstutialStep
	{
		get
		{
			PromoController promo = getModule<PromoController>(MODULES.PROMO);
			// returns -1 when there is no promo module
			return promo != null ? promo.StepShowInterstutial : -1;
		}
	}

	public static void showPromoInterstutial()
	{
		PromoController promo = getModule<PromoController>(MODULES.PROMO);
		if (promo != null) promo.showInterstutial();
	}

	public static void showPromoStatic()
	{
		PromoController promo = getModule<PromoController>(MODULES.PROMO);
		if (promo != null) promo.showStatic();
	}

	public static void hidePromoStatic()
	{
		PromoController promo = getModule<PromoController>(MODULES.PROMO);
		if (promo != null) promo.hideStatic();
	}

	internal static void showPromoWindow()
	{
		PromoController promo = getModule<PromoController>(MODULES.PROMO);
		if (promo != null) promo.showPromoWindow();
	}

	#endregion

	#region Store

	public static IStoreItem getProductInfo(string productID)
	{
		StoreController store = getModule<StoreController>(MODULES.STORE);
		return store != null ? store.getProductInfo(productID) : null;
	}

	public static void buyProduct(IStoreItem product, Action<IStoreItem, int> resultCallback)
	{
		StoreController store = getModule<StoreController>(MODULES.STORE);
		// a null product or missing store drops the call and resultCallback never runs; the lambda
		// passes the StoreItem on as IStoreItem
		if (store != null && product != null)
		{
			store.buyProduct(product, (StoreItem item, int amount) => resultCallback(item, amount));
		}
	}

	public static bool StoreIsTrial
	{
		get
		{
			StoreController store = getModule<StoreController>(MODULES.STORE);
			// without a store module this reads false, as does StoreReturnTrialPeriod
			return store != null && store.IsTrial;
		}
	}

	public static bool StoreReturnTrialPeriod
	{
		get
		{
			StoreController store = getModule<StoreController>(MODULES.STORE);
			return store != null && store.ReturnTrialPeriod;
		}
	}

	public static void StoreAddTrialStep()
	{
		StoreController store = getModule<StoreController>(MODULES.STORE);
		if (store != null) store.AddTrialStep();
	}

	public static void buyFullApplication(Action<bool> resultCallback)
	{
		StoreController store = getModule<StoreController>(MODULES.STORE);
		if (store != null) store.buyFullApplication(resultCallback);
	}

	#endregion
}
