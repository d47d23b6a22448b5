/*
 * Keeps one quest list panel alive across scene loads and moves it between a shown, a collapsed
 * and an off-screen position. Startup waits for GameController to finish initializing, then
 * initializes the list controller, hooks up the toggle button and shows the panel. Each level load
 * parks the panel off-screen in search locations and restores it elsewhere. Show and Hide run
 * UIPanel transitions and flip isShown from a callback when the transition reports back.
 */
using Veltafen.Quests;
using Veltafen.DataResources;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


namespace Veltafen
{
	[RequireComponent(typeof(UIPanel))]
	public class QuestListPanel : Singleton<QuestListPanel>
	{
		public enum Mode
		{
			Hidden = 0,
			Visible
		}
		
		[SerializeField]
		private UIButton showHideButton;
		
		[SerializeField]
		private StartedQuestListController questListController;
		
		/// <summary>
		/// Reflects the last reported transition, not the one in progress; SetShownPosition reads
		/// it to choose between the two on-screen positions.
		/// </summary>
		private bool isShown = false;

		private Mode currentMode = Mode.Visible;

		private Vector3 SHOWN_POSITION = new Vector3(-560f, 667f, -25f);

		private Vector3 NOT_SHOWN_POSITION = new Vector3(-560f, 803, -25f);
		
		private Vector3 HIDDEN_POSITION = new Vector3(5000, 5000, -25f);

		private void SetShownPosition()
		{
			if (isShown)
			{
				transform.localPosition = SHOWN_POSITION;
			}
			else
			{
				transform.localPosition = NOT_SHOWN_POSITION;
			}	
		}

		private void SetModePosition()
		{
			if (currentMode == Mode.Hidden)
			{
				transform.localPosition = HIDDEN_POSITION;	
			}
			else
			{
				SetShownPosition();
			}
		}
		
		private void SetMode(Mode m)
		{
			currentMode = m;
				
			SetModePosition();
		}

		/// <summary>
		/// Static, so the first instance survives scene loads and any later copy destroys itself in
		/// Awake.
		/// </summary>
		private static bool created = false;
		
		private void Awake()
		{
        	if (!created)
        	{
            	created = true;
				DontDestroyOnLoad(gameObject);
				
				StartCoroutine(cor_Init());
         	}
        	else
        	{
            	Destroy(gameObject);
           		return;
         	}
		}

		public void Reload()
		{
			questListController.Refresh();
		}

		private IEnumerator cor_Init()
		{
			while (!Singleton<GameController>.GetSingleton(false).GameInitialized)
			{
				yield return new WaitForSeconds(0.2f);	
			}
         	
         	questListController.Init();
         	
         	showHideButton.SetValueChangedDelegate(OnShowHideButton);
         	
         	Show();
		}

		private void OnLevelWasLoaded(int lvl)
		{
			// Skips level loads that happen before initialization or while no SceneManager exists.
			if (!Singleton<GameController>.GetSingleton(false).GameInitialized ||
				Singleton<SceneManager>.GetSingleton(false) == null) return;

			if (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) == LocationType.search)
			{
				SetMode(Mode.Hidden);
			}
			else
			{
				SetMode(Mode.Visible);
			}
		}

		private void OnShowHideButton(IUIObject btn)
		{
			// Ignoring clicks during a transition keeps isShown from being read before the
			// previous callback has updated it.
			if (Game.GetManualManager().IsManualCompleted() && !this.Panel().IsTransitioning)
			{
				if (isShown)
				{
					Hide();	
				}
				else
				{
					Show();
				}
			}
		}
		
		public void Show()
		{
			GetComponent<UIPanel>().AddTempTransitionDelegate(
				delegate(UIPanelBase p, EZTransition t)
				{
					isShown = true;
				});	
				
			GetComponent<UIPanel>().StartTransition("Bring In Forward");		
		}

		public void Hide()
		{
			GetComponent<UIPanel>().AddTempTransitionDelegate(
				delegate(UIPanelBase p, EZTransition t)
				{
					isShown = false;	
				});
				
			GetComponent<UIPanel>().StartTransition("Dismiss Forward");		
		}
	}
}
