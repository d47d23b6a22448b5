/*
 * A base for conditions that report progress as a current count against a total count.
 */
using UnityEngine;

namespace Veltafen {
	public abstract class GameCounterBaseCondition : Condition {
		public abstract int GetTotalCount();		
		public abstract int GetCurrentCount();
	}
}
