/*
 * Base for HUD panels that keep their init data and share one show/hide sequence. Show registers
 * the panel name as an open window, adds a dark backdrop and plays the bring-in transition; its
 * completion runs the callback and the appear sound. Hide plays the dismiss transition and, only
 * when it ends, unregisters the window, removes the backdrop, calls back with null and destroys
 * the GameObject.
 */
using UnityEngine;
using System;

namespace Veltafen {
	public abstract class BasePanel<T> : MonoBehaviour, IPanel, IHudPanel<T> {

		private T panelData;

		public abstract string GetPanelName();

	    public DarkTextureManager dark = new DarkTextureManager();

		public T GetPanelData() {
			return panelData;
		}

		public virtual void Init(T initData) {
			panelData = initData;
		}

		public virtual void Show(Action completeAction) {
			Game.GetWindowState().AddWindow(GetPanelName());
	        // z+1 puts the backdrop one unit further along z than the panel.
	        dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z+1));
			// Add open after animation complete
		    this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
				if (completeAction != null)
					completeAction();
				if(SoundManager.GetSingleton(false))
					SoundManager.GetSingleton(false).PlayPanelAppear();
			});

		   this.Panel().BringInForward();
		}

		public virtual void Hide(Action<object> completeAction) {
			this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
				Game.GetWindowState().RemoveWindow(GetPanelName());
	            dark.Destroy();
				if (completeAction != null)
					completeAction(null);
				if(SoundManager.GetSingleton(false))
					SoundManager.GetSingleton(false).PlayPanelDisappear();
				Destroy(gameObject);
			});

			this.Panel().DismissForward();
		}
	}
}
