/*
 * Settings popup, built by Create, which calls Init and then Show. Init starts a coroutine that
 * sets up the network or full-screen button, loads saved volumes into the sliders, picks Exit or
 * Close for the close button, and gates restart and mode switching on story progress and scene.
 * Every button that leaves the panel goes through Hide. Hide's transition callback unregisters the
 * window, removes the overlay, runs the follow-up action and destroys the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;



namespace Veltafen
{
	[RequireComponent(typeof(UIPanel))]
	public class SettingsPanel : Singleton<SettingsPanel>, IPanel, IHudPanel<object>
	{
		public const string PANEL_NAME = "SETTINGS_PANEL";
		
		/// <summary>
		/// Save key for the one-time story restart; while it is absent or 0, the restart button
		/// stays enabled.
		/// </summary>
		private const string RESTART_ALLREADY_USED = "RESTART_BUTTON_ALLREADY_WAS_USED";
		
		/// <summary>
		/// Overlay created in Show and destroyed only in Hide's transition callback.
		/// </summary>
		private DarkInSearchTextureManager dark = new DarkInSearchTextureManager();
		
		[SerializeField]
		private UISlider soundsSlider;
		
		[SerializeField]
		private UISlider musicSlider;
		
		[SerializeField] 
		private UIButton fullScreenButton;
		
		[SerializeField] 
		private Sprite fullScreenContainer;
		
		[SerializeField]
		private UIButton closeButton;
		
		[SerializeField]
		private UIButton closeSmallButton;
		
		[SerializeField]
		private UIButton aboutButton;
		
		[SerializeField]
		private UIButton movieButton;
		
		[SerializeField]
		private UIButton restartButton;
		
		[SerializeField]
		private UIButton switchModeButton;

		[SerializeField]
		private UIButton facebookButton;
		
		[SerializeField]
		private UIButton twitterButton;
		
		public void Init(object initData)
		{
			StartCoroutine(CorInit());
		}

		/// <summary>
		/// Slider delegates are cleared first so that assigning the saved volumes below does not
		/// fire OnSoundSlider or OnMusicSlider; they are attached again only after the values are
		/// set.
		/// </summary>
		private IEnumerator CorInit()
		{
			soundsSlider.SetValueChangedDelegate(null);
			musicSlider.SetValueChangedDelegate(null);
			
			if (GameSettings.EnableNetworkFeature)
			{
				//В сетевой версии вместо настроек полноэкранного режима ставим кнопку для загрузки игры с фб
				facebookButton.SetValueChangedDelegate(OnFacebookButton);
			}
			else 
			{
				facebookButton.gameObject.SetActive (false);
				
				fullScreenContainer.gameObject.SetActive (true);
				fullScreenButton.Text = DataResources.Localization.GetText ("Loc_ettingsP_screenMode");
				fullScreenButton.SetValueChangedDelegate (OnFullScreen);
				
				// Indicator texture index is 0 when already full screen and 1 when windowed, the
				// same meaning as the flag OnFullScreen saves.
				int scr = 1;
				if (Screen.fullScreen)
				{
					scr = 0;
				}
				
				fullScreenContainer.gameObject.GetComponent <SpriteBase>().SetTex (Resources.Load ("Textures/Settings/" + scr) as Texture2D);
			}
			
			yield return new WaitForSeconds(0.2f);
			
			soundsSlider.Value = SoundManager.GetSingleton().GetVolume();
			musicSlider.Value = MusicManager.GetSingleton().GetVolume();
			
			PushController.GetSingleton().SetHealthPushesEnabled(true);
			PushController.GetSingleton().SetLeavePushesEnabled(true);
			
			soundsSlider.SetValueChangedDelegate(OnSoundSlider);
			musicSlider.SetValueChangedDelegate(OnMusicSlider);
			
			//При компиляции в standalone версию появляется кнопка на выход из игры вместо кнопки Close
			if (CrSettings.EnableStandaloneBuild)
			{
				closeButton.Text = DataResources.Localization.GetText ("Loc_ettingsP_exitButton");
				closeButton.SetValueChangedDelegate(OnExit);
			}
			else 
			{
				closeButton.SetValueChangedDelegate(OnClose);
			}
			
			closeSmallButton.SetValueChangedDelegate(OnClose);
			aboutButton.SetValueChangedDelegate(OnAboutButton);
			movieButton.SetValueChangedDelegate(OnMovieButton);
			twitterButton.SetValueChangedDelegate(OnTwitterButton);
			
			// Restart and mode switching need story set SC0008 collected and quest CHQ0008
			// completed, and are offered only on the map or hallway scene; otherwise both buttons
			// are disabled.
			if (Game.GetPlayerStoryCollectionManager().IsCollectedSet("SC0008")
				&& Game.GetQuestManager().IsCompleted("CHQ0008"))
			{
				if (SceneUtils.IsMap() || SceneUtils.IsHallway())
				{
					switchModeButton.EnableButton();
					switchModeButton.SetValueChangedDelegate(OnSwitchModeButton);

					// A missing key counts as unused, so restart is available once; the confirmed
					// restart in OnRestartButton stores 1.
					if (!SaveManager.HasKey(RESTART_ALLREADY_USED) || SaveManager.GetInt(RESTART_ALLREADY_USED, 0) == 0)
					{
						restartButton.EnableButton();
						restartButton.SetValueChangedDelegate(OnRestartButton);
					}
					else
					{
						restartButton.DisableButton();
					}
				}
				else
				{
					switchModeButton.DisableButton();
					restartButton.DisableButton();
				}
			}
			else
			{
				restartButton.DisableButton();
				switchModeButton.DisableButton();
			}
		}
		
		/// <summary>
		/// Asks for confirmation in a yes/no dialog; only the positive button reaches completeExit,
		/// which quits the application.
		/// </summary>
		private void OnExit (IUIObject btn)
		{
			Texture2D tex = Resources.Load <Texture2D> ("Textures/tutorial_icon");
			InfoIconDialogYesNo.Data data = new InfoIconDialogYesNo.Data ()
			{
				Title = DataResources.Localization.GetText ("Loc_ExitPanel_Title"),
				Message = DataResources.Localization.GetText ("Loc_ExitPanel_Message"),
				PositiveButtonTitle = DataResources.Localization.GetText("Loc_ExitPanel_okButton"),
				NegativeButtonTitle = DataResources.Localization.GetText("Loc_ExitPanel_closeButton"),
				PositiveAction = completeExit,
				Icon = tex
			};
			
			InfoIconDialogYesNo.Create (data);
		}
		
		private void completeExit ()
		{
			Application.Quit ();
		}
		
		private void OnFullScreen (IUIObject btn)
		{
			// Toggles the saved flag: a stored 0 or no key gives 1, which switches to a 1024x768
			// window; a stored 1 gives 0, which goes full screen at the current resolution. The
			// new flag is saved and selects the matching indicator texture.
			int flag = 1 - SaveManager.GetInt ("FULL_SCREEN_KEY", 0);
			
			if (flag == 1)
			{
				Screen.SetResolution (1024, 768, false);
			}
			else 
			{
				Screen.SetResolution (Screen.currentResolution.width, Screen.currentResolution.height, true);
			}
			
			SaveManager.SetInt ("FULL_SCREEN_KEY", flag);
			
			fullScreenContainer.gameObject.GetComponent <SpriteBase>().SetTex (Resources.Load ("Textures/Settings/" + flag) as Texture2D);
		}
		
		private void OnSoundSlider (IUIObject s)
		{
			// The slider value is clamped to 0..1 before it reaches the sound manager.
			SoundManager.GetSingleton().SetVolume(Mathf.Clamp01(soundsSlider.Value));
		}
		
		private void OnMusicSlider (IUIObject s)
		{
			MusicManager.GetSingleton().SetVolume(Mathf.Clamp01(musicSlider.Value));
			Debug.Log ("Set volume to " + Mathf.Clamp01(musicSlider.Value) + " in SettingsPanel.OnMusicSlider()");
		}
		
		private void OnAboutButton (IUIObject btn)
		{
			// The credits panel is created from Hide's callback, after the dismiss transition
			// finishes.
			Hide(delegate(object t)
			{
				CreditsPanel.Create();
			});
		}
		
		private void OnClose (IUIObject btn)
		{
			Hide(null);
		}	
		
		private void OnMovieButton (IUIObject btn)
		{
			Hide(delegate(object t)
			{
				MoviePanel.Create();
			});
		}
		
		/// <summary>
		/// The restart runs only after the player confirms. It marks the restart as used, resets
		/// story quests, returns to chapter 1 and clears the story collection. After the hide
		/// transition it drops nightmare mode back to normal and starts quests that have not
		/// started.
		/// </summary>
		private void OnRestartButton(IUIObject btn)
		{
			System.Action<object> completeAction = (object t) =>
			{
				SaveManager.SetInt(RESTART_ALLREADY_USED, 1);
				Game.GetQuestManager().ResetStoryQuests();
				Game.GetGameState().SetChapter(1);
				Game.GetPlayerStoryCollectionManager().RemoveAll();
				
				Hide(delegate(object s)
				{
					if (Game.GetGameState().GetGameMode() == GameMode.nightmare)
					{
						Game.GetGameState().SetGameMode(GameMode.normal);
					}
					
					Game.GetQuestManager().RunNotStartedQuests();
				});
			};
			
			ConfirmDialog.InitData initData = new ConfirmDialog.InitData()
			{
				DialogTitle = DataResources.Localization.GetText("restart_story_confirm_dlg_title"),
				DialogText = DataResources.Localization.GetText("restart_story_confirm_dlg_text"),
				DialogImage = null,
				DialogType = ConfirmDialog.DialogType.Apply,
				PositiveAction = completeAction,
				NegativeAction = null
			};
			
			ConfirmDialog.ShowDialog(initData);
		}
		
		/// <summary>
		/// Normal becomes nightmare and any other mode becomes normal; the panel then closes.
		/// </summary>
		private void OnSwitchModeButton(IUIObject btn)
		{
			Debug.Log ("ON SWITCH");
			if (Game.GetGameState().GetGameMode() == GameMode.normal)
			{
				Game.GetGameState().SetGameMode(GameMode.nightmare);
			}
			else
			{
				Game.GetGameState().SetGameMode(GameMode.normal);
			}
			
			Hide(null);
		}
		
		private void OnFacebookButton(IUIObject btn)
		{
			// Opens the external page only with internet access; otherwise the HUD shows a
			// connection error.
			if (NetworkSystem.IsInternetAccess)
			{
				Application.OpenURL("https://social-build.example/games/hidden_object/?fbs=-1&preview=1&locale=en_US");
			}
			else 
			{
				HUDPanel.GetSingleton().ShowInternetConnectionError();
			}
		}
		
		private void OnTwitterButton(IUIObject btn)
		{
			if (NetworkSystem.IsInternetAccess)
			{
				Application.OpenURL("https://social-build.example/games/hidden_object/?fbs=-1&preview=1&locale=en_US");
			}
			else 
			{
				HUDPanel.GetSingleton().ShowInternetConnectionError();
			}
		}
		
		/// <summary>
		/// Registers the window and places the overlay at the screen centre with z one greater than
		/// the panel's. The delegate is added before BringInForward, so completeAction runs from
		/// that transition's callback.
		/// </summary>
		public void Show(Action completeAction)
		{
			Game.GetWindowState().AddWindow(PANEL_NAME);
			dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate (UIPanelBase p, EZTransition t)
			{
				if (completeAction != null)
				{
					completeAction();					
				}
			});
			if (SoundManager.GetSingleton())
			{
				SoundManager.GetSingleton().PlayPanelAppear();
			}
			GetComponent<UIPanel>().BringInForward();
		}
		
		/// <summary>
		/// All cleanup happens in the transition delegate, so the window entry, overlay and object
		/// stay until the dismiss transition finishes; completeAction receives null and runs before
		/// the object is destroyed.
		/// </summary>
		public void Hide(Action<object> completeAction)
		{
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate (UIPanelBase p, EZTransition t)
			{
				Game.GetWindowState().RemoveWindow(PANEL_NAME);
				dark.Destroy();
				
				if (completeAction != null)
				{
					completeAction(null);
				}
				
				Destroy(gameObject);
			});
			if (SoundManager.GetSingleton())
			{
				SoundManager.GetSingleton().PlayPanelDisappear();
			}
			GetComponent<UIPanel>().DismissForward();
		}
		
		public static void Create()
		{
			// The prefab is placed at (0, 120, -30); Init starts the setup coroutine, then Show
			// brings the panel in.
			GameObject gameObject = ObjectUtils.CreateGameObject(PrefabsHolder.GetSettingsPanelPrefab(), 0, 120, -30);
			gameObject.GetComponent<SettingsPanel>().Init(null);
			gameObject.GetComponent<SettingsPanel>().Show(null);
		}
		
		private void OnDestroy()
		{
			dark = null;
			soundsSlider = null;
			musicSlider = null;
			closeButton = null;
			closeSmallButton = null;
			aboutButton = null;
			movieButton = null;
			// Releases the settings prefab through PrefabsHolder each time a panel object is
			// destroyed.
			PrefabsHolder.UnloadSettingsPanelPrefab();
		}
	}
}
