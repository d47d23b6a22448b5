/*
 * Groups a module ID with integer next-show and step values as settable properties.
 */
using MIVIZA.Common;

namespace MIVIZA.Client.Melnonia
{
	public class SyncParams
	{
		public MODULES ModuleID { get; set; }

		public int ShowNext { get; set; }

		public int Step { get; set; }
	}
}
