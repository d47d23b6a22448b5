/*
 * Journal panel that opens and closes with transitions, like the inventory. Show registers
 * PANEL_NAME in the window state, adds a dark overlay at a fixed depth and starts the bring-in
 * transition. When that transition ends, the continuation runs, the panel becomes visible, the
 * story panel is notified and the story tab is selected. Hide plays the dismiss transition, then
 * unregisters the window, runs its continuation, removes the overlay and destroys the object;
 * OnDestroy clears its references and unloads the journal prefab.
 */
using System;

using UnityEngine;
using Veltafen.DataResources;

using Veltafen;

namespace Veltafen
{
	[AddComponentMenu("Game/Journal/Journal Panel")]
	public class Journal: Singleton<Journal>
	{
        public const string PANEL_NAME = "JOURNAL_PANEL";

		public UIButton closeButton;
		
		bool visible = false;
		public bool IsVisible()
		{
			return visible;
		}
		
		DarkTextureManager dark = new DarkTextureManager();
		
		public StoryPanel storyPanel;
		
		
		[SerializeField]
		UIPanelTab storyTab;
		
		[SerializeField]
		UIPanelTab questTab;
		
		[SerializeField]
		UIPanelTab miniStoryTab;
		
		
		public void Init()
		{
			closeButton.SetValueChangedDelegate(delegate (IUIObject btn) {
				Hide(null);
			});
		}
		
		public void Show(Action completeAction)
		{
			Game.GetWindowState().AddWindow(PANEL_NAME);
			
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate (UIPanelBase p, EZTransition t) {
				if(completeAction!=null) completeAction();
				this.visible = true;
				storyPanel.gameObject.SendMessage("JournalWasShown", SendMessageOptions.DontRequireReceiver);
				
				// The story tab is selected after the continuation, so it overrides any tab the
				// continuation picks.
				storyTab.Value = true;
			});
			
			dark.Create(new Vector3(0f, 0f, -29f));
            if (Singleton<SoundManager>.GetSingleton())
                Singleton<SoundManager>.GetSingleton().PlayPanelAppear();

            GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}
		
		public void Hide(Action completeAction)
		{
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate (UIPanelBase p, EZTransition t) {
				Game.GetWindowState().RemoveWindow(PANEL_NAME);
				
				// Unlike the inventory's Hide, the continuation here runs before the overlay is
				// destroyed.
				if(completeAction!=null) completeAction();
				dark.Destroy();
				
				this.visible = false;
                Singleton<MemoryManager>.GetSingleton().Unload();
                

                Destroy(gameObject);
			});
			
            if (Singleton<SoundManager>.GetSingleton())
                Singleton<SoundManager>.GetSingleton().PlayPanelDisappear();
            

			GetComponent<UIPanel>().StartTransition("Dismiss Forward");
			
		}
		
		void OnDestroy()
		{
            Debug.Log("OnDestroy Journal");
			closeButton = null;
			
			dark = null;
			
			storyPanel = null;
			
			storyTab = null;
			
			questTab = null;
			
			miniStoryTab = null;
			
            PrefabsHolder.UnloadJournalPanelPrefab();
		}
	}
}
