/*
 * Shows a tutorial dialog that pages through a list of texts beside one of two speaker portraits.
 * Create instantiates and places the prefab, then calls Init and Show. Init sets the first page,
 * the button labels and a layout for the build type. Each close-button press advances
 * currentTextIndex, and the press after the last page passes the Data's CloseAction to Hide. The
 * skip button ends the whole manual through the manual manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen
{
	[AddComponentMenu("Manual/Learning Panel")]
	public class LearningPanel : BasePanel<LearningPanel.Data>
	{
		/// <summary>
		/// Texts must hold at least one entry, because Init reads Texts[0]. SpeecherId 1 or 2
		/// selects the portrait; any other value logs an error and falls back to the first
		/// portrait.
		/// </summary>
		public class Data
		{
			public List<string> Texts
			{ get; set; }

			public Action<object> CloseAction
			{ get; set; }

			public int SpeecherId
			{ get; set; }
		}

		private int currentTextIndex = 0;

		[SerializeField] SpriteText spriteText;
		[SerializeField] private UIButton closeButton;
		[SerializeField] private UIButton skipButton;

		[SerializeField] GameObject speecher1;
		[SerializeField] GameObject speecher2;

		public override string GetPanelName()
		{
			return "LEARNING_PANEL";
		}

		public override void Init(Data initData)
		{
			base.Init(initData);

			// currentTextIndex is still 0 here, so this branch is taken only for a single-page
			// dialog.
			if (currentTextIndex == initData.Texts.Count - 1)
			{
				if (Game.GetManualManager().GetCurrentStep() == "ms_100")
				{
					closeButton.Text = Localization.GetText("tutorial_dialog__next_button");
				}
				else
				{
					closeButton.Text = "Ok";
				}
			}
			else
			{
				closeButton.Text = Localization.GetText("tutorial_dialog__next_button");
			}

			if (CrSettings.EnableStandaloneBuild)
			{
				skipButton.Text = Localization.GetText("tutorial_dialog__skip_button");
				skipButton.SetValueChangedDelegate(OnSkipTutorial);
			}
			else
			{
				skipButton.gameObject.SetActive(false);
				// With no skip button, the close button moves to a fixed local position, with
				// separate coordinates for HD and other builds.
				if (CrSettings.EnableHDBuild)
				{
					closeButton.gameObject.transform.localPosition = new Vector3(130,-325, -0.2f);
				}
				else
				{
					closeButton.gameObject.transform.localPosition = new Vector3(150,-480, -0.2f);
				}
			}
			closeButton.SetValueChangedDelegate(OnNextClose);
			spriteText.Text = initData.Texts[0];

			switch (initData.SpeecherId)
			{
			case 1:
				speecher1.gameObject.SetActiveRecursively(true);
				speecher2.gameObject.SetActiveRecursively(false);
				break;
			case 2:
				speecher1.gameObject.SetActiveRecursively(false);
				speecher2.gameObject.SetActiveRecursively(true);
				break;
			default:
				Debug.LogError("Speecher not setted");
				speecher1.gameObject.SetActiveRecursively(true);
				speecher2.gameObject.SetActiveRecursively(false);
				break;
			}
		}

		private void OnSkipTutorial(IUIObject btn)
		{
			Game.GetManualManager().SkipManual();
			Hide(null);
		}

		void OnDisable()
		{
			// Clears the window registration when the panel is disabled, but only if it is still
			// registered.
			if (Game.GetWindowState().ExistWindow(GetPanelName()))
			{
				Game.GetWindowState().RemoveWindow(GetPanelName());
			}
		}
		
		private void OnNextClose(IUIObject btn)
		{
			// With three texts, the first press shows Texts[1]. The second shows Texts[2] and
			// relabels the button Ok. The third reaches Count and hides the panel with
			// CloseAction.
			currentTextIndex++;
			if (currentTextIndex == GetPanelData().Texts.Count)
			{
				Hide(GetPanelData().CloseAction);
			}
			else if (currentTextIndex == GetPanelData().Texts.Count - 1)
			{
				closeButton.Text = "Ok";
				spriteText.Text = GetPanelData().Texts[currentTextIndex];
			}
			else
			{
				spriteText.Text = GetPanelData().Texts[currentTextIndex];
			}
		}

		public static GameObject Create(Data lpData)
		{
			GameObject prefab = PrefabsHolder.GetLearningPanelPrefab();
			GameObject panel;
			// HD builds spawn the panel at the origin; other builds offset it by (-150, -220).
			// Both use z -150.
			if (CrSettings.EnableHDBuild)
			{
				panel = ObjectUtils.CreateGameObject(prefab, 0, 0, -150);
			}
			else
			{
				panel = ObjectUtils.CreateGameObject(prefab, -150, -220, -150);
			}
			panel.GetComponent<LearningPanel>().Init(lpData);
			panel.GetComponent<LearningPanel>().Show(null);
			
			return panel;
		}
	}
}
