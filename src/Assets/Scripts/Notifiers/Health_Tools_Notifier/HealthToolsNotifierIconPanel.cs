/*
 * Drives one notifier icon. Init wires the click callback and starts a pulse between 0.8 and 1.2
 * scale. Show and Hide run the panel's forward transitions.
 */
using UnityEngine;

namespace Veltafen
{
	[RequireComponent(typeof(UIPanel))]
	public class HealthToolsNotifierIconPanel : MonoBehaviour 
	{
		private bool isVisible = false;
		
		[SerializeField]
		private UIButton btnAction;
		
		public void Init(System.Action clickAction)
		{
			btnAction.SetValueChangedDelegate(
				delegate(IUIObject btn)
				{
					if(clickAction != null) clickAction();
				});
			
			btnAction.GetComponent<LoopPulse>().Animate(
				Vector3.one * 0.8f, Vector3.one * 1.2f, 2);
		}
		
		public void Show()
		{
			if(isVisible) return;
			if(this.Panel().IsTransitioning) return;
			
			// isVisible changes only when the transition ends, and calls made mid-transition are
			// dropped. A Show issued during a Hide is therefore ignored.
			this.Panel().AddTempTransitionDelegate(
				delegate(UIPanelBase p, EZTransition t)
				{
					isVisible = true;
				});
			
			this.Panel().BringInForward();
		}
		
		public void Hide()
		{
			if(!isVisible) return;
			if(this.Panel().IsTransitioning) return;
			
			this.Panel().AddTempTransitionDelegate(
				delegate(UIPanelBase p, EZTransition t)
				{
					isVisible = false;
				});
			
			this.Panel().DismissForward();
		}
		
		public bool IsVisible()
		{
			return isVisible;
		}
	}
}
