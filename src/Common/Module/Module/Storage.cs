/*
 * Base for a module's storage: Create receives the statistic system kept in the protected field,
 * Init prepares the storage, and the module settings are exposed as an abstract property.
 */
using MIVIZA.Common;
using UnityEngine;

namespace MIVIZA.Common
{
	public abstract class AbstractStorage 
	{
		protected StatisticSystem statistic;
		public abstract ModuleSettings Settings { get; set; }

		public abstract void Create(StatisticSystem statistic);
		public abstract void Init();
	}

}
