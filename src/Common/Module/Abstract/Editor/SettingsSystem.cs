/*
 * Base for the settings of one system, holding a system type number and a platform, both settable
 * by any caller.
 */
using UnityEngine;
using MIVIZA.Common;

namespace MIVIZA.Common
{
	public abstract class AbstractSettingsSystem
	{
		protected AbstractSettingsSystem()
		{
		}

		public int TypeSystem
		{
			get;
			set;
		}

		public PLATFORM Platform
		{
			get;
			set;
		}
	}
}
