/*
 * Shows story texts one page at a time with a speaker portrait and closes after the last page.
 * Create instantiates the prefab and calls Init, which shows the first text and picks one of two
 * speaker objects. OnNextClose moves currentTextIndex through Texts on each press, changes the
 * button label to Ok on the last page, and after that calls Hide with the caller's CloseAction.
 * OnDisable removes the panel's entry from the window state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Veltafen.DataResources;
namespace Veltafen {
	public class EndOfStoryMessagePanel : BasePanel<EndOfStoryMessagePanel.Data> {
		
		/// <summary>
		/// Texts must hold at least one entry, because Init reads Texts[0]. SpeecherId selects
		/// portrait 1 or 2.
		/// </summary>
		public class Data {
			public List<string> Texts {get;set;}
			public Action<object> CloseAction {get;set;}
			public int SpeecherId{get;set;}
		}

		[SerializeField] private SpriteText spriteText;
		[SerializeField] private UIButton closeButton;
		[SerializeField] private GameObject speecher1;
		[SerializeField] private GameObject speecher2;
		
		private int currentTextIndex;

		public override string GetPanelName() {
			return "END_OF_STORY_MESSAGE_PANEL";
		}

		public override void Init(Data initData) {
			base.Init(initData);
			// currentTextIndex starts at 0 on a new instance, so a list with a single text shows
			// Ok straight away.
			if(currentTextIndex == initData.Texts.Count - 1) {
				closeButton.Text = "Ok";
			} else {
				closeButton.Text = Localization.GetText("tutorial_dialog__next_button");
			}
			closeButton.SetValueChangedDelegate(OnNextClose);
			spriteText.Text = initData.Texts[0];
			switch(initData.SpeecherId) {
			case 1:
				speecher1.gameObject.SetActiveRecursively(true);
				speecher2.gameObject.SetActiveRecursively(false);
				break;
			case 2:
				speecher1.gameObject.SetActiveRecursively(false);
				speecher2.gameObject.SetActiveRecursively(true);
				break;
			// Any id other than 1 or 2 logs an error and falls back to the first speaker.
			default:
				Debug.LogError("Speecher not setted");
				speecher1.gameObject.SetActiveRecursively(true);
				speecher2.gameObject.SetActiveRecursively(false);
				break;
			}
		}

		/// <summary>
		/// Removing the window entry keeps ExistWindow and ExistWindows checks from still seeing
		/// this panel after it is disabled.
		/// </summary>
		private void OnDisable() {
			if (Game.GetWindowState().ExistWindow(GetPanelName())) {
				Game.GetWindowState().RemoveWindow(GetPanelName());
			}
		}

		private void OnNextClose(IUIObject btn) {
			currentTextIndex ++;
			// Example with three texts: presses move the index to 1 (next text), then 2 (last
			// text, label Ok), then 3. Three equals Count, so the panel hides.
			if(currentTextIndex == GetPanelData().Texts.Count) {
				Hide(GetPanelData().CloseAction);
			} else if(currentTextIndex == GetPanelData().Texts.Count - 1) {
				closeButton.Text = "Ok";
				spriteText.Text = GetPanelData().Texts[currentTextIndex];
			} else {
				spriteText.Text = GetPanelData().Texts[currentTextIndex];
			}
		}

		/// <summary>
		/// The panel is placed at z -150 and shown immediately, and the new instance is returned.
		/// </summary>
		public static GameObject Create(EndOfStoryMessagePanel.Data lpData) {
			GameObject prefab = PrefabsHolder.GetEndOfStoryMessagePanelPrefab();
			GameObject instance = ObjectUtils.CreateGameObject(prefab, 0f, 0f, -150f);
			instance.GetComponent<EndOfStoryMessagePanel>().Init(lpData);
			instance.GetComponent<EndOfStoryMessagePanel>().Show(null);
			return instance;
		}
	}
}
