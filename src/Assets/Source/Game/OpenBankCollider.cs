/*
 * Opens the bank when a touch raycast from the main camera hits an object with this object's name
 * and no bank panel is already open.
 */
using UnityEngine;

namespace Veltafen
{
	[RequireComponent(typeof(InputHandler))]
	public class OpenBankCollider : MonoBehaviour {

		void Start () {
			GetComponent<InputHandler>().RegisterAction(OnTouch);
		}

		void OnTouch(Vector2 pos)
		{
			if(SceneUtils.MainCameraRaycastName(pos) == name)
				if(!Game.GetWindowState().ExistWindow("BANK_PANEL")) Bank.ShowBank();
		}
	}
}
