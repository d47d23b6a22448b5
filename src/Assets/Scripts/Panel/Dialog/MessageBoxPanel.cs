/*
 * Shows a message with one positive button and a close button, with the text, button title and
 * actions taken from a Data object. Create instantiates the prefab. Init then passes the data to
 * Controls, and Show registers the window name, adds the dark texture and plays the bring-in
 * transition. Either button hides the panel. Once the dismiss transition ends, the window is
 * unregistered, the dark texture and game object are destroyed, and the matching Data action runs.
 */
using Veltafen.DataResources;
using UnityEngine;
using System;

namespace Veltafen
{
	[AddComponentMenu("Game/Panels/Message Box Panel")]
	public class MessageBoxPanel : MonoBehaviour, IPanel, IGameObject, IHudPanel<MessageBoxPanel.Data>
	{
		public const string PANEL_NAME = "MESSAGEBOX_PANEL";

		public Controls controls;

		DarkTextureManager dark = new DarkTextureManager();

		public void Init(Data initData)
		{
			controls.Init(initData, this);
		}

		public void Show(Action completeAction)
		{
			// The dark texture is centred and placed one unit further along z than the panel.
			dark.Create(StandardPositions.GetCenterVectorOnZ(this.transform.position.z + 1));

			Game.GetWindowState().AddWindow(PANEL_NAME);

			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
			{
				if (completeAction != null)
				{
					completeAction();
				}
			});

            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();
            }
			
			GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}

		public void Hide(Action<object> completeAction)
		{
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
			{
				Game.GetWindowState().RemoveWindow(PANEL_NAME);
				dark.Destroy();

				if (completeAction != null)
				{
					completeAction(null);
				}

				Destroy(gameObject);
			});

            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayWindowDisappear();
            }
			
			GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}

		public static void Create(Data data)
		{
			GameObject obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetMessageBoxPanelPrefab(), 0, 120,-150);
			obj.GetComponent<MessageBoxPanel>().Init(data);
			obj.GetComponent<MessageBoxPanel>().Show(null);
		}

		public class Data
		{
			public string Message
			{
				get;
				set;
			}

			public string PositiveButtonTitle
			{
				get;
				set;
			}

			/// <summary>
			/// This action takes no parameters, unlike the Action&lt;object&gt; that Hide takes;
			/// the button handlers wrap it in a lambda that ignores Hide's null argument.
			/// </summary>
			public Action PositiveButtonAction
			{
				get;
				set;
			}

			public Action CloseButtonAction
			{
				get;
				set;
			}
		}

		[System.Serializable]
		public class Controls : BaseViewControls<MessageBoxPanel.Data>
		{
			public SpriteText messageText;

			public UIButton positiveButton;

			public UIButton closeButton;

			public override void Init(MessageBoxPanel.Data data, IGameObject parent)
			{
				// The button handlers read data and parent, which are members of BaseViewControls,
				// not of this class.
				base.Init(data, parent);

				messageText.Text = data.Message;

				positiveButton.SetValueChangedDelegate(OnPositiveButton);
				// The positive button's label comes from the data, so each caller sets its own
				// title.
				positiveButton.Text = data.PositiveButtonTitle;
				closeButton.SetValueChangedDelegate(OnCloseButton);
			}

			public override void Reset()
			{

			}

			void OnPositiveButton(IUIObject btn)
			{
				// The panel is found through the parent's GameObject. The action runs inside
				// Hide's callback, after the dismiss transition, and a null action is skipped.
				parent.GetGameObject().GetComponent<MessageBoxPanel>().Hide((t) =>
				                                              {
					if (data.PositiveButtonAction != null)
					{
						data.PositiveButtonAction();
					}
				});
			}

			void OnCloseButton(IUIObject btn)
			{
				parent.GetGameObject().GetComponent<MessageBoxPanel>().Hide((t) =>
				                                              {
					if (data.CloseButtonAction != null)
					{
						data.CloseButtonAction();
					}

				});
			}
		}
	}
}
