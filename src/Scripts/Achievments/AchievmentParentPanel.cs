/*
 * Modal window that holds the achievements screen. Create instantiates the prefab, wires the close
 * button and shows the window. Show registers the window, puts a dark overlay one unit behind it
 * on z and plays the forward transition. Hide plays the dismiss transition; when it ends, it
 * removes the overlay and the window entry, runs the callback, unloads memory and destroys the
 * object. OnDestroy then unloads the prefab.
 */
using System;
using UnityEngine;
using Veltafen.Achievments;

namespace Veltafen
{
	[AddComponentMenu("Achievments/Achievment Parent Panel")]
	[RequireComponent(typeof(UIPanel))]
	public class AchievmentParentPanel : MonoBehaviour, IPanel, IHudPanel<object>
	{
		
		public const string PANEL_NAME = "ACHIEVMENT_PARENT_PANEL";

		[SerializeField]
		private UIButton closeButton;
		
		private DarkTextureManager dark = new DarkTextureManager ();
		public AchievmentParentPanel ()
		{
		}

		public void Init (object initData)
		{
			closeButton.SetValueChangedDelegate (OnClose);
		}

		public void Show (Action completeAction)
		{
			Game.GetWindowState ().AddWindow (PANEL_NAME);
			dark.Create (StandardPositions.GetCenterVectorOnZ (transform.position.z + 1));
			// The temporary transition delegate runs completeAction when the bring-in transition
			// finishes.
			this.Panel ().AddTempTransitionDelegate ((UIPanelBase p, EZTransition t) => {
				if (completeAction != null)
					completeAction ();
			});
            // Sound plays only if a SoundManager singleton exists.
            if (SoundManager.GetSingleton(false))
            {
                SoundManager.GetSingleton(false).PlayPanelAppear();
            }
			this.Panel ().BringInForward ();
		}

		public void Hide (Action<object> completeAction)
		{
			this.Panel ().AddTempTransitionDelegate ((UIPanelBase p, EZTransition t) => {
				dark.Destroy();
				Game.GetWindowState ().RemoveWindow (PANEL_NAME);
				if (completeAction != null)
					completeAction (null);
				MemoryManager.GetSingleton(false).Unload();
				GameObject.Destroy(gameObject);
			});
            if (SoundManager.GetSingleton(false))
            {
                SoundManager.GetSingleton(false).PlayPanelDisappear();
            }
			this.Panel ().DismissForward ();
		}

		private void OnClose (IUIObject btn)
		{
			Hide (null);
		}

		public static void Create ()
		{
			GameObject go = ObjectUtils.CreateGameObject (PrefabsHolder.GetAchievmentPrefab (), 0, 80, -30);
			AchievmentParentPanel intPanel = go.GetComponent<AchievmentParentPanel>();
			intPanel.Init(null);
			intPanel.Show(null);
		}
		
		void OnDestroy ()
		{
			Debug.Log("OnDestroy AchievmentParentPanel");
			dark = null;
			closeButton = null;
			PrefabsHolder.UnloadAchievmentPrefab();
		}
	}
}
