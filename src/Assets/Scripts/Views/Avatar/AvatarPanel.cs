/*
 * Modal avatar picker. Create instantiates the prefab. Init preselects the player's current
 * avatar, or 1 when none is set, and wires the close and accept buttons. Show registers the
 * window, adds a dark backdrop and plays the bring-in transition. Selecting an element moves the
 * highlight onto it, and Accept stores the chosen id in player stats and hides the panel. Hide
 * undoes the registration and the backdrop after the dismiss transition and then destroys the
 * object, whose OnDestroy unloads the prefab.
 */
using System;
using UnityEngine;

namespace Veltafen
{
	[RequireComponent(typeof(UIPanel)), AddComponentMenu("Game/Avatar/Panel")]
	public class AvatarPanel : Singleton<AvatarPanel>, IPanel, IHudPanel<object>
	{
		public const string PANEL_NAME = "AVATAR_PANEL";

		public AvatarElement[] elements;

		public Transform highlight;

		public UIButton closeButton;

		public UIButton acceptButton;

		private int selectedAvatarId;

		private DarkTextureManager dark = new DarkTextureManager();

		/// <summary>
		/// An id with no matching element is ignored, leaving the selection and the highlight
		/// unchanged. The highlight takes the element's position offset by 0.2 toward negative z.
		/// </summary>
		public void SelectElement(int avaId)
		{
			for (int i = 0; i < this.elements.Length; i++)
			{
				if (this.elements[i].GetAvatarId() == avaId)
				{
					this.selectedAvatarId = avaId;
					this.highlight.transform.localPosition = new Vector3(this.elements[i].transform.localPosition.x, this.elements[i].transform.localPosition.y, this.elements[i].transform.localPosition.z - 0.2f);
					break;
				}
			}
		}

		public void Init(object initData)
		{
			// An avatar id below 1 means none is set, so the first avatar is preselected.
			if (Game.GetPlayerStats().GetAvatar() > 0)
			{
				this.SelectElement(Game.GetPlayerStats().GetAvatar());
			}
			else
			{
				this.SelectElement(1);
			}
			this.closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnClose));
			this.acceptButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnAccept));
		}

		public void Show(Action completeAction)
		{
			Game.GetWindowState().AddWindow("AVATAR_PANEL");
			// The backdrop is placed at the screen centre, one unit further along z than the
			// panel.
			this.dark.Create(StandardPositions.GetCenterVectorOnZ(base.transform.position.z + 1f));
			base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
			{
				if (completeAction != null)
				{
					completeAction();
				}
			});
			if (Singleton<SoundManager>.GetSingleton(false))
			{
				Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
			}
			base.GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}

		public void Hide(Action<object> completeAction)
		{
			// Cleanup waits for the transition to end, so the window entry and the backdrop stay
			// until then. The object is destroyed last, after the callback.
			base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
			{
				Game.GetWindowState().RemoveWindow("AVATAR_PANEL");
				this.dark.Destroy();
				if (completeAction != null)
				{
					completeAction(null);
				}
				UnityEngine.Object.Destroy(base.gameObject);
			});
			if (Singleton<SoundManager>.GetSingleton(false))
			{
				Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
			}
			base.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		}

		private void OnDestroy()
		{
			Debug.Log("OnDestroy AvatarPanel");
			this.dark = null;
			this.elements = null;
			this.highlight = null;
			this.closeButton = null;
			this.acceptButton = null;
			PrefabsHolder.UnloadAvatarPanelPrefab();
		}

		private void OnClose(IUIObject btn)
		{
			this.Hide(null);
		}

		private void OnAccept(IUIObject btn)
		{
			// Accept does nothing while no avatar is selected (id 0).
			if (this.selectedAvatarId > 0)
			{
				Game.GetPlayerStats().SetAvatar(this.selectedAvatarId);
				this.Hide(null);
			}
		}

		/// <summary>
		/// Spawns at (0, 0, -30) and needs no init data.
		/// </summary>
		public static void Create()
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(PrefabsHolder.GetAvatarPanelPrefab(), new Vector3(0f, 0f, -30f), Quaternion.identity) as GameObject;
			gameObject.GetComponent<AvatarPanel>().Init(null);
			gameObject.GetComponent<AvatarPanel>().Show(null);
		}
	}
}
