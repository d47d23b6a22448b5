using UnityEngine;
using UnityEngine.Events;
using MIVIZA.Common;

namespace MIVIZA.Common
{
	public abstract class AbstractSystem : MonoBehaviour
	{
		// Settings of system 
		// Модель системы
		/// <summary>
		/// Модуль системы.
		/// </summary>
		public abstract AbstractStorage Storage
		{
			set;
		}

		public abstract AbstractSettingsSystem SettingsSys
		{
			get;
			set;
		}

		// Метод инициализации системы
		public abstract void Init(UnityEngine.Events.UnityAction<bool> callback);


		protected UnityEngine.Events.UnityAction<bool> callbackCreate;

		protected AbstractSystem()
		{ }
	}
}
