using System;
using System.Collections.Generic;

using UnityEngine;

namespace MIVIZA.Common
{
	public abstract class IModule : MonoBehaviour
	{
		// Инициализировать модуль (метод должен быть реализован в наследнике IModule)
		public abstract void Init(Action callback);
		// Создать модуль (метод должен быть реализован в наследнике IModule)
		public abstract IModule CreateModule(StatisticSystem statistic, ModuleSettings settings);
		public abstract MODULES ModuleID { get; }

		// Запуск отдельной системы
		public virtual void ForceAction(int typeSystem, Action act) { }

		public virtual void FirstInitModule(ModuleSettings settings) { }


	}

	/// <summary>
	/// Systems are initialized one at a time. Each system's Init callback starts the next one, so
	/// currentInitSystem refers to exactly one pending system.
	/// </summary>
	public abstract class Module<Sys, Upd, Str> : IModule
		where Sys : AbstractSystem
		where Upd : AbstractUpdater
		where Str : AbstractStorage
	{
		protected Dictionary<int, Sys> systems; // Хранит системы

		protected int numberInitSystem;
		protected GameObject systemsContainer; // Контейнер который будет содержать системы
		protected Upd updater; // Компонунт модуля
		protected Str storage;

		public abstract void createStorage();

		#region Constructor
		protected Module() { }
		#endregion
		#region Create
		public override IModule CreateModule(StatisticSystem statistic, ModuleSettings settings)
		{
			// The override must assign storage here, because the next lines read storage.Settings.
			createStorage();

			systems = new Dictionary<int, Sys>();
			storage.Settings = settings;
			storage.Create(statistic);
			return this;
		}
		#endregion
		#region Start/Destroy
		private void Start()
		{
			GameObject.DontDestroyOnLoad(gameObject);
		}

		private void OnDestroy()
		{
			storage = null;
		}
		#endregion
		#region Force

		private Action forceAct;

		public override void ForceAction(int typeSystem, Action act)
		{
			storage.Init();
			forceAct = act;

			if (systemsContainer == null)
			{
				systemsContainer = new GameObject(storage.Settings.NameGameObjectSystems);
				systemsContainer.transform.parent = this.gameObject.transform;
			}
	
			AbstractSettingsSystem temp = null;
			// If several settings share this TypeSystem, the last one wins. If none match, nothing
			// is created and act is never called.
			foreach(var sys in storage.Settings.ListSystems)
			{
				if(sys.TypeSystem == typeSystem)
				{
					temp = sys;
				}
			}

			if(temp != null)
			{
				initSystem(temp, true);
			}

		}

		protected void callbackForceInit (bool result)
		{
			systems.Add( currentInitSystem.SettingsSys.TypeSystem, currentInitSystem );
			forceAct();
		}

		#endregion

		#region Init

		private Action callbackInit; // Внешний коллбек

		public override void Init(Action callback)
		{
			callbackInit = callback;
			// Проверяем данные с сервера
			updater = this.gameObject.AddComponent<Upd>();

			updater.UpdateData(updaterCallback);
		}

		// Коллбек от updater'a (должен вызываться после обновления или ошибки)
		private void updaterCallback(String request)
		{
			// Удаляем updater
			Destroy(updater);
			storage.Init();
			InitModuleComponents();
		}

		private void InitModuleComponents()
		{
			if (storage.Settings.ListSystems.Count > 0)
			{
				// Иницилизируем системы
				systems.Clear();
				// Destroy takes effect at the end of the frame, so the old container can briefly
				// coexist with the new one.
				if (systemsContainer != null)
				{
					Destroy(systemsContainer);
				}
				systemsContainer = new GameObject(storage.Settings.NameGameObjectSystems);
				systemsContainer.transform.parent = this.gameObject.transform;

				numberInitSystem = 0;
				// Index 0 starts the chain. callbackInitSystem advances numberInitSystem after
				// each system.
				AbstractSettingsSystem temp = storage.Settings.ListSystems[numberInitSystem];
				initSystem(temp);
			}
			else
			{
				InitModule();
				callbackInit();
			}
		}

		private  Sys currentInitSystem;

		// Инициализация отдельной системы
		private void initSystem(AbstractSettingsSystem temp, bool force = false)
		{
			if (!systems.ContainsKey(temp.TypeSystem))
			{
				currentInitSystem = addSelectSystem(temp.TypeSystem);
				currentInitSystem.SettingsSys = temp;
				currentInitSystem.Storage = storage;
				if (!force)
				{
					currentInitSystem.Init(callbackInitSystem);
				}
				else
				{
					currentInitSystem.Init(callbackForceInit);
				}
			}
			else if (!force)
			{
				// A type already present is skipped but still counted, so the chain keeps moving.
				callbackInitSystem(false);
			}
			else
			{
				// The system already exists, so act runs at once without a second Init.
				forceAct();
			}

			
		}
		/// <summary>
		/// Коллбек от одной из системы на событие Init. Если result = true то система инициализирована без ошибок
		/// </summary>
		/// <param name="result">True/False</param>
		protected void callbackInitSystem(bool result)
		{
			if(result)
			{
				// A failed system is not stored, but initialization continues with the next one.
				systems.Add(currentInitSystem.SettingsSys.TypeSystem, currentInitSystem);
			}

			numberInitSystem++;
			// With 3 settings, InitModule and callbackInit run after the callback that brings the
			// counter to 3.
			if(numberInitSystem != storage.Settings.ListSystems.Count)
			{
				AbstractSettingsSystem temp = storage.Settings.ListSystems[numberInitSystem];

				temp = storage.Settings.ListSystems[numberInitSystem];
				initSystem(temp);
			}
			else
			{
				// Вызываем метод инициализации модуля
				InitModule();
				callbackInit();
			}

		}

		protected virtual void InitModule()
		{
			// Вызывается после инициализации всех систем. Можно инкременировать на модуле
			Debug.Log("<color=green> " + ToString() + ": complete initilisation. No override function InitModule()</color>");
		}

		// Создание отдельной системы для инициализации. Должна быть overrid'нутa на наследнике
		protected abstract Sys addSelectSystem(int typeSystem);
		#endregion

		public override string ToString()
		{
			// Needs storage, so this is valid only between CreateModule and OnDestroy.
			return "[" + ModuleUtility.getNameModule(storage.Settings.ModuleType) + "]";
		}
	}
}
