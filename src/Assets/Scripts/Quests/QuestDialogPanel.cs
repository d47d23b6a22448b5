/*
 * Plays a list of quest dialog lines in order, typing each out one character at a time, then
 * closes itself. Init stores the lines and starts CorShowAllTexts, which moves textIndex through
 * the list. OnTouch and OnSkip stop that coroutine and restart it, sharing textIndex and stopped
 * as the reading position. Hide's end-of-transition callback clears the window state and the
 * darkening, notifies the quest owner panel and destroys this object, whose OnDestroy unloads the
 * prefab.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Veltafen.Quests;

namespace Veltafen
{
	[AddComponentMenu("Quests/Quest Dialog Panel")]
	public class QuestDialogPanel : MonoBehaviour, IPanel, IHudPanel<List<string>>
	{
		public const string PANEL_NAME = "QUEST_DIALOG_PANEL";

		public SpriteText dialogText;

		private DarkTextureManager dark = new DarkTextureManager();

		/// <summary>
		/// Index of the line being shown; a line counts as read once this passes it.
		/// </summary>
		private int textIndex = 0;
		
		public UIButton skipButton;
		
		public Collider background;

		/// <summary>
		/// True while a tapped line is held fully shown and playback is paused.
		/// </summary>
		private bool stopped = false;
		
		private List<string> initData;

		public void Init(List<string> initData)
		{
			this.initData = initData;
			
			textIndex = 0;
			
			StartCoroutine(CorShowAllTexts(initData));
			
			skipButton.SetValueChangedDelegate(OnSkip);
			
			GetComponent<InputHandler>().RegisterAction(OnTouch);
		}

		public void OnTouch(Vector2 pos)
		{
			if (SceneUtils.MainCameraRaycastName(pos) == background.name)
			{
				if (!stopped)
				{
					if (textIndex < initData.Count)
					{
						stopped = true;
					
						StopAllCoroutines();
						
						dialogText.Text = initData[textIndex];
						textIndex++;
					}	
				}
				else if (stopped)
				{
					stopped = false;
					StartCoroutine(CorShowAllTexts(initData));	
				}
				
			}
		}

		private void OnSkip(IUIObject btn)
		{
			StopAllCoroutines();
			// When paused, the tap already advanced the index, so this only resumes; otherwise it
			// skips the line being typed.
			if (stopped)
				stopped = false;
			else
				textIndex++;
			if (textIndex < initData.Count)
			{
				StartCoroutine(CorShowAllTexts(initData));	
			}
			else
			{
				Hide(null);
			}
		}

		public void Show(Action completeAction)
		{
			Game.GetWindowState().AddWindow(PANEL_NAME);
			dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));
		
			GetComponent<UIPanel>().AddTempTransitionDelegate(
				(UIPanelBase p, EZTransition t) => 	{if (completeAction != null) completeAction();});
			
			if (Singleton<SoundManager>.GetSingleton(false))
			{
				Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();	
			}
			
			GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}

		public void Hide(Action<object> completeAction)
		{
			// Cleanup runs only after the dismiss transition finishes.
			GetComponent<UIPanel>().AddTempTransitionDelegate(
				delegate(UIPanelBase p, EZTransition t)
				{
					Game.GetWindowState().RemoveWindow(PANEL_NAME);
					
					dark.Destroy();
					if (completeAction != null)	completeAction(null);
					if (Singleton<QuestOwnerPanel>.GetSingleton(false))
					{
						Singleton<QuestOwnerPanel>.GetSingleton(false).OnQuestDialogCompleted();
						Singleton<QuestOwnerPanel>.GetSingleton(false).Hide(null);
					}
					Destroy(gameObject);
				});
			
			if (Singleton<SoundManager>.GetSingleton(false))
			{
				Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();	
			}
			
			GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		}

    	private IEnumerator CorShowAllTexts(List<string> texts)
    	{
    		if (textIndex >= texts.Count)
    		{
    			Hide(null);
    			yield break;
    		}
    		
			while (textIndex < texts.Count)
			{
				yield return StartCoroutine(CorShowText(texts[textIndex]));
				yield return new WaitForSeconds(3.0f);
				textIndex++;
			}
			// The last line stays on screen ten more seconds before the panel closes.
			yield return new WaitForSeconds(10.0f);
			
			Hide(null);
    	}
		
		private IEnumerator CorShowText(string text)
		{
			string curText = string.Empty;
			for (int i = 0; i < text.Length; i++)
			{
				curText += text[i];
				dialogText.Text = curText;
				
				yield return new WaitForSeconds(0.02f);
			}
		}

    	private void OnDestroy()
    	{
    		dialogText = null;
    		skipButton = null;
    		background = null;
    		dark = null;

			PrefabsHolder.UnloadQuestDialogPanelPrefab();
    	}
	}
}
