/*
 * Shows a panel over the game and closes it with its own button. Create instantiates the prefab
 * and wires the button in Init; Show then registers the panel name in the window state and plays
 * the bring-in transition. Hide plays the dismiss transition and, once it ends, unregisters the
 * name, runs the callback and destroys the object.
 */
using System;
using UnityEngine;

namespace Veltafen
{
    // the game's trailer, opened from the settings; closed by its button
    [AddComponentMenu("Game/Panels/Movie Panel")]
	[RequireComponent(typeof(UIPanel))]
	public class MoviePanel : MonoBehaviour, IPanel, IHudPanel<object>
	{
        public const string PANEL_NAME = "MOVIE_PANEL";

		[SerializeField]
		UIButton closeButton;

		public void Init(object initData)
		{
			closeButton.SetValueChangedDelegate(OnClose);
		}

		public void Show(Action completeAction)
        {
            Game.GetWindowState().AddWindow(PANEL_NAME);

			this.Panel().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) =>
            {
                if (completeAction != null)
                {
                    completeAction();
                }
            });
            this.Panel().BringInForward();
        }

        public void Hide(Action<object> completeAction)
        {
			this.Panel().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) =>
            {
                // Done in the transition's end delegate, so the name stays registered until the
                // panel has left the screen.
                Game.GetWindowState().RemoveWindow(PANEL_NAME);

                if (completeAction != null)
                {
                    completeAction(null);
                }

                Destroy(this.gameObject);
            });
            this.Panel().DismissForward();
        }

		void OnClose(IUIObject btn)
		{
			Hide(null);
		}

		public static void Create()
		{
			// Created at z -400; Init runs before Show, so the close button is wired by the time
			// the panel appears.
			GameObject menu = ObjectUtils.CreateGameObject(PrefabsHolder.GetMoviePanelPrefab(), 0, 0, -400);
			menu.GetComponent<MoviePanel>().Init(null);
			menu.GetComponent<MoviePanel>().Show(null);
		}
	}
}
