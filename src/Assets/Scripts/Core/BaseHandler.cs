/*
 * Handler components store one callback; the two-argument overload also stores a fail callback,
 * and each call replaces earlier ones.
 */
using UnityEngine;

public abstract class BaseHandler<T> : MonoBehaviour {
	protected T action;

	public void RegisterAction(T action) {
		this.action = action;
	}
}

public abstract class TwoStateHandler<T, U> : BaseHandler<T> {
	protected U failAction;

	public void RegisterAction(T successAction, U failAction) {
		this.action = successAction;
		this.failAction = failAction;
	}
}
