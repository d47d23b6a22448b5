/*
 * Passes the existing-user result, or its error code, to the callbacks registered through the base
 * handler, and drops the call when no callback is set.
 */
using System;
using UnityEngine;

[AddComponentMenu("Network/Exist Metwork User Handler")]
public class ExistUserHandler : TwoStateHandler<System.Action<long, int>, System.Action<int>>
{
	public void OnExistUser(long user, int status)
	{
		if (this.action != null)
		{
			this.action(user, status);
		}
	}

	public void OnExistUserRequestError(int error)
	{
		if (this.failAction != null)
		{
			this.failAction(error);
		}
	}
}
