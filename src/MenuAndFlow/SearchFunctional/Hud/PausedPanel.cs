/*
 * Pause overlay for the search scene. Create instantiates the prefab far off-screen at (5000,
 * 5000, -100) and then runs Init and Show. Init starts the animated paused text, wires the close
 * button and initialises the offer views with the pause entry point. Show registers the window and
 * places a red overlay just behind the panel. Hide waits for the dismiss transition, then
 * unregisters the window, destroys the overlay and destroys the panel itself.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;
namespace Veltafen
{
	[AddComponentMenu("Search/Paused panel")]
	[RequireComponent(typeof(UIPanel))]
	public class PausedPanel : MonoBehaviour, IPanel, IHudPanel<object>
	{
		public const string PANEL_NAME = "PAUSED_PANEL";
		/// <summary>
		/// Created by Show and destroyed when the Hide transition completes; it is null while the
		/// panel is not shown.
		/// </summary>
		private GameObject redPerspective;
		
		public PausedText pausedText;
		
		public UIButton closeButton;
		
		[SerializeField]private OfferView[] offerViews;

		public void Init (object initData)
		{
			pausedText.Animate (Localization.GetText ("static_paused"), ".....");
			closeButton.SetValueChangedDelegate (OnClose);
			foreach (OfferView ov in offerViews) {
				ov.Init ("room_pause_instruments");
			}
		}

		public void Show (Action completeAction)
		{
			Game.GetWindowState ().AddWindow (PANEL_NAME);
			redPerspective = ObjectUtils.CreateGameObject (PrefabsHolder.GetRedPerspectivePrefab (), 0, 0, transform.position.z + 1f);
			this.Panel ().AddTempTransitionDelegate (delegate(UIPanelBase p, EZTransition t) {
				if (completeAction != null) {
					completeAction ();
				}
			});
			this.Panel ().BringInForward ();
		}

		public void Hide (Action<object> completeAction)
		{
			this.Panel ().AddTempTransitionDelegate (delegate(UIPanelBase p, EZTransition t) {
				Game.GetWindowState ().RemoveWindow (PANEL_NAME);
				// The check and the reset to null mean the overlay is destroyed at most once.
				if (redPerspective) {
					Destroy (redPerspective);
					redPerspective = null;
				}
				if (completeAction != null) {
					completeAction (null);
				}
				Destroy (gameObject);
			});
			this.Panel ().DismissForward ();
		}

		private void OnClose (IUIObject btn)
		{
			Hide (null);
		}

		public static void Create ()
		{
			GameObject gameObj = (GameObject)Instantiate (PrefabsHolder.GetPausedPanelPrefab (), new Vector3 (5000, 5000, -100), Quaternion.identity);
			gameObj.GetComponent<PausedPanel> ().Init (null);
			gameObj.GetComponent<PausedPanel> ().Show (null);
		}
	}
}
