/*
 * Draws attention to a quest-list button whose quest is a story quest or of type
 * charge_story_collection. Init stores the quest and caches the pulse and translate components,
 * then starts a coroutine that waits ten seconds, stops any legacy Animation, and plays a
 * grey-to-green colour pulse plus a translate animation. Update restarts that cycle once the
 * Animation has stopped, no coroutine is pending and no windows are open. Disabling cancels
 * everything and restores the grey colour and a zero local y.
 */
using Veltafen;
using Veltafen.DataResources;
using Veltafen.Quests;

using System.Collections.Generic;
using System.Collections;
using UnityEngine;


namespace Veltafen
{
	[AddComponentMenu("Quests/Misc/Quest List Button")]
	public class QuestListButton : MonoBehaviour 
	{
		private Quest quest;
		
		/// <summary>
		/// Stays true for the whole coroutine, so Update never stacks a second wait while one is
		/// pending.
		/// </summary>
		private bool corStarted = false;
		
		private ColorPulseAnimation colorPulseAnimation;

		private QuestListButtonTranslateAnimation questListButtonTranslateAnimation;

		private void OnEnable()
		{
			if (quest != null)
			{
				if (quest.IsStory() || quest.GetQuestType() == QuestType.charge_story_collection)
				{
					StartCoroutine(CorStartAnimation());
				}
			}
		}
		
		private void OnDisable()
		{
			ResetAnimation();
		}
		
		public void ResetAnimation()
		{
			StopAllCoroutines();
			
			corStarted = false;
			
			if (GetComponent<Animation>())
			{
				GetComponent<Animation>().Stop();
			}
			
			// This is the same grey as the pulse's start colour, so a restarted pulse begins from
			// the resting look.
			GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5882353f, 0.5882353f, 0.5882353f, 1.0f));
			
			transform.localPosition = 
				new Vector3(transform.localPosition.x, 0.0f, transform.localPosition.z);
		}
		
		public void Init(Quest quest)
		{
			this.quest = quest;
			
			colorPulseAnimation = GetComponent<ColorPulseAnimation>();
			questListButtonTranslateAnimation = GetComponent<QuestListButtonTranslateAnimation>();

			if (quest.IsStory() || quest.GetQuestType() == QuestType.charge_story_collection)
			{
				StartCoroutine(CorStartAnimation());
			}
		}

		private IEnumerator CorStartAnimation()
		{
			corStarted = true;
			
			yield return new WaitForSeconds(10.0f);
			
			if (GetComponent<Animation>())
			{
				GetComponent<Animation>().Stop();
			}
			
			if (quest != null)
			{
				if (quest.IsStory() || quest.GetQuestType() == QuestType.charge_story_collection)
				{
					colorPulseAnimation.Animate(new Color(0.5882353f, 0.5882353f, 0.5882353f, 1.0f),
											new Color(0.3764706f, 1.0f, 0.0f, 1.0f), 0.6f);
											
					questListButtonTranslateAnimation.Animate();
				}
			}
			
			corStarted = false;
		}
		
		private void Update()
		{
			if (quest != null)
			{
				if (quest.IsStory() || quest.GetQuestType() == QuestType.charge_story_collection)
				{
					if (!corStarted)
					{
						// Without an Animation component Update never restarts the cycle, so it
						// runs once per Init or OnEnable.
						if (GetComponent<Animation>())
						{
							if (!GetComponent<Animation>().isPlaying)
							{
								if (!Game.GetWindowState().ExistWindows())
								{
									StartCoroutine(CorStartAnimation());
								}
							}
						}
					}
				}
			}
		}
	}
}
