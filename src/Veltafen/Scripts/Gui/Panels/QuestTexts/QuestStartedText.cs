/*
 * Shows a quest-start text on the HUD. Init sets the label. Show plays the panel's "Bring In
 * Forward" transition and runs the callback when it ends. Hide plays "Dismiss Forward", then runs
 * the callback and destroys the object.
 */
using System;
using UnityEngine;

namespace Veltafen
{
	[RequireComponent(typeof(UIPanel))]
	public class QuestStartedText : MonoBehaviour, IPanel, IHudPanel<string>
	{
		public static Vector3 START_POSITION = new Vector3(0f, 400f, -100f);

		[SerializeField] private SpriteText questText;

		public void Init(string initData)
		{
			questText.Text = initData;
		}

		public void Show(Action completeAction)
		{
			GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
				{
					if (completeAction != null)
						completeAction();
				});
			GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}
		
		public void Hide(Action<object> completeAction)
		{
			// Unity's overloaded bool check skips the transition once the object or this component
			// has been destroyed.
			if (gameObject && this)
			{
				GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
				{
					if (completeAction != null)
						completeAction(null);
					Destroy(gameObject);
				});
				GetComponent<UIPanel>().StartTransition("Dismiss Forward");
			}
		}
	}
}
