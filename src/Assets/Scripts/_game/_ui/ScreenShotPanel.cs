/*
 * Popup that shows a captured screenshot and offers posting it to Facebook, saving it, or closing.
 * Create instantiates the prefab, calls Init with the screenshot data and then Show. Show
 * registers the window and adds a darkening overlay. Hide undoes both when its transition ends and
 * then destroys the panel. The Facebook and save handlers both read the byte array given to Init.
 */
using System;
using UnityEngine;

namespace Veltafen
{
	[RequireComponent(typeof(UIPanel))]
	[AddComponentMenu("Game/Panels/Screenshot Panel")]
	public class ScreenshotPanel : Singleton<ScreenshotPanel>, IPanel, IHudPanel<ScreenshotPanel.Data>
	{
		/// <summary>
		/// screenBytes is what gets posted and saved, screenshotTexture is only displayed, and name
		/// is passed to SaveManager with the bytes.
		/// </summary>
		public class Data
		{			
			public string name;
			public byte[] screenBytes;
			public Texture2D screenshotTexture;
		}

		public const string PANEL_NAME = "SCREENSHOT_PANEL";
		
		Data data;
		
		#region fields


		[SerializeField]
		SpriteBase screenshotSprite;

		[SerializeField]
		UIButton facebookButton;

		[SerializeField]
		UIButton saveButton;

		[SerializeField]
		UIButton closeButton;

		DarkInSearchTextureManager dark = new DarkInSearchTextureManager();
		#endregion
		#region method
		public void Init(Data initData)
		{
			data = initData;
			screenshotSprite.SetTex(initData.screenshotTexture);
			closeButton.SetValueChangedDelegate(OnClose);
			facebookButton.gameObject.SetActive(true);
			facebookButton.SetValueChangedDelegate(OnFacebookButton);
			saveButton.SetValueChangedDelegate(OnSaveButton);
		}
		public void Show(Action completeAction)
		{			
			Game.GetWindowState().AddWindow(PANEL_NAME);
			// The overlay is placed one unit further along z than the panel.
			dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z+1));
			this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
				if (completeAction != null)
				{
					completeAction();
				}
			});
			
			if(SoundManager.GetSingleton(false))
			{
				SoundManager.GetSingleton(false).PlayPanelAppear();		
			}
			this.Panel().BringInForward();
		}
		/// <summary>
		/// Unregistering, removing the overlay, the completion callback and destruction all wait
		/// for the dismiss transition, and the panel object is gone after that.
		/// </summary>
		public void Hide(Action<object> completeAction)
		{
			this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
			{
				Game.GetWindowState().RemoveWindow(PANEL_NAME);
				dark.Destroy();
				if (completeAction != null)
				{
					completeAction(null);
				}
				Destroy(gameObject);
			});
			
			if(SoundManager.GetSingleton(false))
			{
				SoundManager.GetSingleton(false).PlayPanelDisappear();		
			}
			
			this.Panel().DismissForward();
		}
		#endregion

		#region Handlers
		private void OnClose(IUIObject btn)
		{
			Hide(null);
		}

		/// <summary>
		/// Public so ScreenShotFacebookCollider can trigger it with a null button; it needs Init to
		/// have set data first.
		/// </summary>
		public void OnFacebookButton(IUIObject btn)
		{
			FacebookController.GetSingleton(false).PostImage(data.screenBytes, string.Empty, string.Empty);

			Hide(null);
		}

		/// <summary>
		/// The panel stays open under the info dialog and hides only when that dialog's close
		/// action runs.
		/// </summary>
		public void OnSaveButton(IUIObject btn)
		{
			SaveManager.WriteFileMemory (data.screenBytes, data.name);

			InfoIconDialog.Data initData = new InfoIconDialog.Data ()
			{
				Title = Veltafen.DataResources.Localization.GetText("screeshoot_conform_title"),
				Text = PathManager.ScreenShotText,
				CloseAction = () =>
				
				{	Hide(null);
				},
				Icon = Resources.Load<Texture2D> ("Textures/tutorial_icon")
			};
			InfoIconDialog.Create (initData);
		}
		#endregion

		#region static
		public static void Create(ScreenshotPanel.Data d)
		{			
			GameObject panelObject = ObjectUtils.CreateGameObject(PrefabsHolder.GetScreenshotPanelPrefab(), 0, 120, -30);
			panelObject.GetComponent<ScreenshotPanel>().Init(d);
			panelObject.GetComponent<ScreenshotPanel>().Show(null);
		}
		#endregion	
	}

}
