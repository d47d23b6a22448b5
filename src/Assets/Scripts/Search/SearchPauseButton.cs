/*
 * Pause button for the search, disabled until the tutorial manual is complete. A press opens the
 * pause panel unless a window named PAUSED_PANEL is already open.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
    [AddComponentMenu("Search/Search Pause Button"), RequireComponent(typeof(UIButton))]
    public class SearchPauseButton : MonoBehaviour
	{
		private void Start ()
		{
			if (Game.GetManualManager().IsManualCompleted() == false)
			{
				this.GetComponent<UIButton>().controlIsEnabled = false;
				
				return;             
			}
			
			this.GetComponent<UIButton>().SetValueChangedDelegate(this.OnPause);
		}
		
		private void OnPause(IUIObject btn)
		{
            if (Game.GetWindowState().ExistWindow("PAUSED_PANEL") == false)
            {
				PausedPanel.Create();
			}
		}
	}
}
