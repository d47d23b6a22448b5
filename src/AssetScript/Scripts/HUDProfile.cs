/*
 * After game start-up, shows avatar texture 0 and opens the profile panel on touches that raycast
 * onto this object.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Veltafen.PlayerAPI;


namespace Veltafen {
	[RequireComponent(typeof(BoxCollider))]
	[RequireComponent(typeof(GameStateChangedHandler))]
	[RequireComponent(typeof(InputHandler))]
	public class HUDProfile : MonoBehaviour {
		
		void Awake()
		{
			StartCoroutine(cor_Init());
		}
		
		IEnumerator cor_Init()
		{
			// Touch handling is registered only after this polling ends.
			while (!Singleton<GameController>.GetSingleton().GameInitialized)
				yield return new WaitForSeconds(0.2f);
			GetComponent<InputHandler>().RegisterAction(OnTouch);
			GetComponent<SpriteBase>().SetTex(DataResources.Res.GetAvaManager().GetTexture(0));
		}
		
		public void OnTouch(Vector2 position) {
			// The name match plus the open-window check keeps repeated taps from stacking panels.
			if (SceneUtils.MainCameraRaycastName(position) == gameObject.name && !Game.GetWindowState().ExistWindow(ProfilePanel.PANEL_NAME))
				ProfilePanel.Create();
		}
		
		private void OnStatsChanged(PlayerStatsParam param){
		}
	}
}
