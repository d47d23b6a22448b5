/*
 * Holds one commerce system's key, its show number and the part or order value that the settings
 * parser reads for it.
 */
using MIVIZA.Common;

namespace MIVIZA.Client.Melnonia
{
	public class MelnoniaCommerceParams
	{
		public int show;

		public COMMERCE_SYSTEM key;

		public int pathProcent;

		public MelnoniaCommerceParams(COMMERCE_SYSTEM key, int show, int pathProcent)
		{
			this.key = key;
			this.show = show;
			this.pathProcent = pathProcent;
		}
	}
}
