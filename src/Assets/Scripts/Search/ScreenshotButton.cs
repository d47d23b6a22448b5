/*
 * Screenshot button that works only after the tutorial manual is complete. A press takes a
 * screenshot when internet access is available and otherwise shows the connection error.
 */
using UnityEngine;
using Veltafen.DataResources;


namespace Veltafen
{
    [AddComponentMenu("Search/Screenshot button"), RequireComponent(typeof(UIButton))]
    public class ScreenshotButton : MonoBehaviour
	{
		private void Start ()
		{
			if (Game.GetManualManager().IsManualCompleted() == false)
			{
                // Before the manual is completed, the button is disabled and no click handler is
                // attached.
                this.GetComponent<UIButton>().controlIsEnabled = false;
				
				return;
	
			}
			
			this.GetComponent<UIButton>().SetValueChangedDelegate(this.OnTakeScreenshot);

		}
		
		private void OnTakeScreenshot(IUIObject btn)
		{
			if (NetworkSystem.IsInternetAccess)
			{
				ScreenShotController.GetSingleton(false).TakeScreenShot();
			}
			else
			{
				ObjectUtils.ShowInternetConnectionError();
			}
		}
		

	}
}
