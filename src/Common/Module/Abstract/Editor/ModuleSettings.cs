/*
 * Describes one module on one platform. The module type, the platform and the name of the game
 * object for its systems are fixed at construction. It also holds a list of system settings that
 * starts empty, and an EnableUpdate flag that any caller can set.
 */
using System.Collections.Generic;
using MIVIZA.Common;

namespace MIVIZA.Common
{
	/// <summary>
	/// Структура с информацией о модуле
	/// </summary>
	public abstract class ModuleSettings
	{
		private PLATFORM platform;
		private MODULES moduleType;

		public ModuleSettings(MODULES moduleType, PLATFORM platform, string nameGameObjectSystems)
		{
			this.platform = platform;
			this.NameGameObjectSystems = nameGameObjectSystems;
			this.moduleType = moduleType;
			// Callers outside the class cannot replace the list reference, but they can add
			// entries to the list.
			this.ListSystems = new List<AbstractSettingsSystem>();
		}

		public PLATFORM Platform
		{
			get { return platform; }
		}

		public MODULES ModuleType
		{
			get { return moduleType; }
		}

		public string NameGameObjectSystems
		{
			get;
			private set;
		}

		public List<AbstractSettingsSystem> ListSystems
		{
			get;
			private set;
		}

		public bool EnableUpdate
		{
			get;
			set;
		}
	}
}
