/*
 * Holds a mutable row and column pair of integers.
 */
namespace Veltafen
{
	public class MatrixIndex
	{
		public int Row
		{
			get;
			set;
		}

		public int Column
		{
			get;
			set;
		}
	}
}
