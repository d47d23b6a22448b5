/*
 * Base updater whose default UpdateData reports "Complete" at once. cor_getStartConnectTime is a
 * coroutine timeout that reports ERROR.TIME through Error, unless completeConnect becomes 2 during
 * the wait.
 */
using System;
using System.Collections;
using UnityEngine;

namespace MIVIZA.Common
{
	public abstract class AbstractUpdater : MonoBehaviour
	{
		protected Action<String> updateCallback;
		protected int completeConnect;

		public virtual void UpdateData(Action<string> callback)
		{
			callback("Complete");
		}

		protected IEnumerator cor_getStartConnectTime(int time)
		{
			completeConnect = 0;
			yield return new WaitForSeconds(time);
			// The value 0 is set at the start of the wait and 1 marks a timeout. Error calls
			// updateCallback, so that field must already be assigned, because the default
			// UpdateData does not store the callback it receives.
			if (completeConnect != 2)
			{
				Debug.Log("Error Connection Time. Loading Next");
				completeConnect = 1;
				Error(ERROR.TIME);

			}
			else
			{
				Debug.Log("Connection Time Complete");
			}
		}

		protected virtual void Error(ERROR message)
		{
			updateCallback("error");
		}

		protected abstract void RefreshData();
	}
}
