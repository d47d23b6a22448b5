/*
 * Shows the player's avatar in the HUD and opens the avatar picker when tapped. Awake starts a
 * coroutine that polls every 0.2 s until GameController reports the game initialized. It then
 * registers the touch and stats-change handlers and sets the texture: the avatar after a 0.1 s
 * delay when one is set, or else a transparent texture. Stats changes of the avatar or all type
 * re-texture the sprite directly.
 */
using System;
using System.Collections;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	[RequireComponent(typeof(GameStateChangedHandler)), RequireComponent(typeof(InputHandler)), RequireComponent(typeof(BoxCollider))]
	public class HUDAvatar : MonoBehaviour
	{
		public void Awake()
		{
			base.StartCoroutine(this.cor_Init());
		}

		private IEnumerator cor_Init()
		{
			while (!Singleton<GameController>.GetSingleton(false).GameInitialized)
			{
				yield return new WaitForSeconds(0.2f);
			}
			base.GetComponent<InputHandler>().RegisterAction(new Action<Vector2>(this.OnTouch));
			base.GetComponent<PlayerStatsChangedHandler>().RegisterAction(new Action<Veltafen.PlayerAPI.PlayerStatsParam>(this.OnStatsChanged));
			if (Game.GetPlayerStats() != null && Res.GetAvaManager() != null)
			{
				if (Game.GetPlayerStats().GetAvatar() > 0)
				{
					base.StartCoroutine(this.ShowAva());
				}
				else
				{
					base.GetComponent<SpriteBase>().SetTex(TexturesHolder.GetTransparentTexture());
				}
			}
			yield break;
		}

		private IEnumerator ShowAva()
		{
			yield return new WaitForSeconds(0.1f);
			base.GetComponent<SpriteBase>().SetTex(Res.GetAvaManager().GetTexture(Game.GetPlayerStats().GetAvatar()));
			yield break;
		}

		public void OnTouch(Vector2 position)
		{
			// Only taps whose main-camera raycast hits an object with this name count, and no
			// second picker is opened while one is registered.
			if (SceneUtils.MainCameraRaycastName(position) == base.name)
			{
				if (!Game.GetWindowState().ExistWindow("AVATAR_PANEL"))
				{
					AvatarPanel.Create();
				}
			}
		}

		private void OnStatsChanged(Veltafen.PlayerAPI.PlayerStatsParam param)
		{
			if (param.StatsType == Veltafen.PlayerAPI.StatsType.avatar || param.StatsType == Veltafen.PlayerAPI.StatsType.all)
			{
				print("Received avatar message");
				base.GetComponent<SpriteBase>().SetTex(Res.GetAvaManager().GetTexture(param.Avatar));
			}
		}
	}
}
