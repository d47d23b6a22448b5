/*
 * Base for view controls: Init stores the data and parent object for subclasses, which must
 * implement Reset.
 */
using Veltafen;
using Veltafen.DataResources;


namespace Veltafen {
	public abstract class BaseViewControls<T> : IViewControls<T> {
		protected T data;
		protected IGameObject parent;
		public virtual void Init(T data, IGameObject parent) {
			this.data = data;
			this.parent = parent;
		}

		public abstract void Reset();
	}
}
