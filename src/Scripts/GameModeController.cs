/*
 * Keeps one persistent object that reloads the current scene once no windows are open whenever the
 * game mode changes. While in nightmare mode, IncreaseGameModeCounter counts calls in saved data
 * and switches back to normal mode when the count reaches a resource-defined threshold. Entering
 * nightmare mode resets that count.
 */
using UnityEngine;
using System.Collections;
using Veltafen.DataResources;

namespace Veltafen
{
	[RequireComponent(typeof(GameModeChangedHandler))]
	public class GameModeController : Singleton<GameModeController>
	{
		private const string KEY = "GAME_MODE_COUNTER"; 

		private static bool started = false;
		void Awake()
		{
			if (!started)
			{
				started = true;
				DontDestroyOnLoad(gameObject);
				GetComponent<GameModeChangedHandler>().RegisterAction(OnGameModeChanged);
			}
			else
			{
				Destroy(gameObject);
				return;
			}
		}

		void OnGameModeChanged(GameMode nm, GameMode om)
		{
			if (nm == GameMode.nightmare)
			{
				SaveManager.SetInt(KEY, 0);
				StartCoroutine(CorReload());
			}
			else
			{
				StartCoroutine(CorReload());
			}
		}

		IEnumerator CorReload()
		{
			while (Game.GetWindowState().ExistWindows())
			{
				yield return new WaitForSeconds(0.2f);
			}
			ObjectUtils.ReloadSelf();
		}
		
		public void IncreaseGameModeCounter()
		{
			if (Game.GetGameState().GetGameMode() == GameMode.nightmare)
			{
				SaveManager.SetInt(KEY, SaveManager.GetInt(KEY, 0) + 1);
				int counter = SaveManager.GetInt(KEY, 0);
				// For example, with a threshold of 3, the third call after entering nightmare mode
				// switches to normal mode.
				if (counter >= Res.GetGamePlayResourceManager().GetGameModeCounter())
				{
					Game.GetGameState().SetGameMode(GameMode.normal);
				}
			}
		}
	}
	
}
