/*
 * Keeps one object across scene loads. It starts the framework's modules and builds the client
 * managers listed in the ClientDataSettings given to initManagers. On each scene load it runs that
 * scene's assigned actions. The managers are added in settings order and given one frame. Each is
 * then initialised and finishes before the next begins, and callback fires after the last one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MIVIZA.Client;
using MIVIZA.Client.Melnonia;
using MIVIZA.Client.Settings;
using MIVIZA.SocialNetwork;

namespace MIVIZA
{
	/// <summary>
	/// Клиентская часть фрэймворка: объект "MIVIZA", который поднимает модули (MIVIZA_API),
	/// держит менеджеров клиента и выполняет события (ACTION), назначенные сценам
	/// </summary>
	public class Client_API : MonoBehaviour
	{
		/// <summary>
		/// Результат показа статичного баннера (true - баннер на экране)
		/// </summary>
		public static event Action<bool> ResultShowMessage;

		public static void setMelnoniaShowStaticResult(IManager manager, bool result)
		{
			// With no subscriber, the result is dropped.
			if (ResultShowMessage != null)
			{
				ResultShowMessage(result);
			}
		}

		private ClientDataSettings settings;
		private Dictionary<CLIENT_MANAGER, IManager> managers = new Dictionary<CLIENT_MANAGER, IManager>();
		private List<ACTION> activeActions = new List<ACTION>();

		private void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}

		private void Start()
		{
			MIVIZA_API.initModules();
		}

		public void initManagers(ClientDataSettings settings, Action callback)
		{
			this.settings = settings;
			StartCoroutine(cor_initManagers(callback));
		}

		private IEnumerator cor_initManagers(Action callback)
		{
			foreach (CLIENT_MANAGER id in settings.Managers)
			{
				IManager manager = ClientsAdvert.addManager(gameObject, id);
				// Ids for which ClientsAdvert returns no manager are skipped.
				if (manager != null)
				{
					// A duplicate id in the settings replaces the manager stored earlier.
					managers[id] = manager;
				}
			}
			// менеджеры готовят данные в Start
			yield return null;

			foreach (IManager manager in managers.Values)
			{
				bool complete = false;
				// Each manager's Init must call its callback, or this loop waits forever and
				// callback never runs.
				manager.Init(() => { complete = true; });
				while (!complete)
				{
					yield return null;
				}
			}
			callback();
		}

		public void setActiveAction(ACTION action, bool active)
		{
			// Removing first keeps at most one copy of an action in the list; passing false only
			// removes it.
			activeActions.Remove(action);
			if (active)
			{
				activeActions.Add(action);
			}
		}

		// a coroutine: the actions run the frame after the load, once the managers have put away the last scene's banners
		private IEnumerator OnLevelWasLoaded(int level)
		{
			// Nothing runs before the asset is initialised, or when the loaded level index has no
			// actions.
			if (!MIVIZA_API.IsInitAsset || !settings.Actions.ContainsKey(level)) yield break;
			yield return null;

			foreach (ACTION action in settings.Actions[level])
			{
				// An action runs if the client settings mark it active or setActiveAction turned
				// it on.
				if (ClientSettings.hasActiveAction(action) || activeActions.Contains(action))
				{
					doAction(action);
				}
			}
		}

		private void doAction(ACTION action)
		{
			switch (action)
			{
				case ACTION.JB_SAMPLE_SHOW_INTERSTUTIAL:
					// Each show is skipped when its manager was not created for this client.
					if (managers.ContainsKey(CLIENT_MANAGER.MELNONIA_SAMPLE_SYNC))
						(managers[CLIENT_MANAGER.MELNONIA_SAMPLE_SYNC] as MelnoniaSampleSyncManager).showInterstutial();
					break;
				case ACTION.JB_SAMPLE_SHOW_STATIC:
					if (managers.ContainsKey(CLIENT_MANAGER.MELNONIA_SAMPLE_SYNC))
						(managers[CLIENT_MANAGER.MELNONIA_SAMPLE_SYNC] as MelnoniaSampleSyncManager).showStatic();
					break;
				case ACTION.JB_COMPLEX_SHOW_INTERSTUTIAL:
					if (managers.ContainsKey(CLIENT_MANAGER.MELNONIA_COMPLEX_SYNC))
						(managers[CLIENT_MANAGER.MELNONIA_COMPLEX_SYNC] as MelnoniaComplexSyncManager).showInterstutial();
					break;
				case ACTION.JB_COMPLEX_SHOW_STATIC:
					if (managers.ContainsKey(CLIENT_MANAGER.MELNONIA_COMPLEX_SYNC))
						(managers[CLIENT_MANAGER.MELNONIA_COMPLEX_SYNC] as MelnoniaComplexSyncManager).showStatic();
					break;
				case ACTION.FORCE_SHOW_START_PROMO:
					MIVIZA_API.showPromoWindow();
					break;
				case ACTION.LOGIN_FACEBOOK:
					MIVIZA_API.SocialNetworkLogIn(() => { }, SOCIAL_NETWORK_SYSTEM.FACEBOOK);
					break;
			}
		}
	}
}
