/*
 * Forwards a touch to the screenshot panel's Facebook post when a main-camera raycast at that
 * point hits an object with this object's name; Init must run first.
 */
using UnityEngine;
namespace Veltafen
{
	[RequireComponent(typeof(InputHandler))]
	public class ScreenShotFacebookCollider :MonoBehaviour
	{
		public ScreenShotFacebookCollider ()
		{
		}
		
		public void Init()
		{
			GetComponent<InputHandler>().RegisterAction(OnTouch);
		}
		
		private void OnTouch(Vector2 pos)
		{
			if(SceneUtils.MainCameraRaycastName(pos) == name)
			{
				ScreenshotPanel.GetSingleton(false).OnFacebookButton(null);
			}
		}
	}
}
