/*
 * Presents a modal text-input dialog with a title, an entry field and positive and negative
 * buttons. Create instantiates the prefab, passes the Data to the serialized Controls through Init
 * and calls Show. Show registers the window, adds a dark backdrop and plays the appear transition.
 * Either button calls Hide, whose dismiss-transition callback unregisters the window, removes the
 * backdrop, runs the chosen action and then destroys the dialog.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	public class TextFieldDialog : MonoBehaviour, IPanel, IGameObject, IHudPanel<TextFieldDialog.Data>
	{
		public const string PANEL_NAME = "TEXT_FIELD_DIALOG";
		
		public class Data
		{
			public string DialogTitle { get; set; }
			public System.Action<string> PositiveAction { get; set; }
			public System.Action NegativeAction { get; set; }
			public string PositiveButtonText { get; set; }
			public string InitialText { get; set; }
		}
		
		[System.Serializable]
		public class Controls : BaseViewControls<Data>
		{
			public UIButton positiveButton;
			public UIButton negativeButton;
			public SpriteText dialogTitle;
			public UITextField textField;
			
			public override void Init (TextFieldDialog.Data data, IGameObject parent)
			{
				base.Init (data, parent);
				
				// Two known English titles are replaced with localized text, and the name-change
				// title also limits input to 8 characters. Any other title is shown as passed.
				if(data.DialogTitle == "Input your frond code: ") dialogTitle.Text = Localization.GetText("Loc_TFDialog_text2");
				else if(data.DialogTitle == "Change name") 
				{
					dialogTitle.Text = Localization.GetText("Loc_TFDialog_text3");
					textField.maxLength = 8;
				}
				else dialogTitle.Text = data.DialogTitle;
				
				// The same mapping applies to the positive button's label.
				if(data.PositiveButtonText == "Add") positiveButton.Text = Localization.GetText("Loc_TFDialog_sendButton2");
				else if(data.PositiveButtonText == "Ok") positiveButton.Text = Localization.GetText("Loc_TFDialog_sendButton3");
				else positiveButton.Text = data.PositiveButtonText;
				
				positiveButton.EnableButton(OnPositiveButton, null);
				negativeButton.EnableButton(OnNegativeButton, null);
				
				if(string.IsNullOrEmpty(data.InitialText)) textField.Text = string.Empty;
				else textField.Text = data.InitialText;
			}
			
			void OnPositiveButton(IUIObject btn)
			{
				// The action runs in Hide's completion, after the dismiss transition and before
				// Destroy, so the field's text can still be read and passed on.
				parent.GetGameObject().GetComponent<TextFieldDialog>().Hide(delegate(object t) {
					if(this.data.PositiveAction != null) {
						this.data.PositiveAction(textField.Text);
					}
				});
			}
			
			void OnNegativeButton(IUIObject btn)
			{
				parent.GetGameObject().GetComponent<TextFieldDialog>().Hide(delegate(object t) {
					if(this.data.NegativeAction != null) {
						this.data.NegativeAction();
					}
				});
			}
			
			public override void Reset ()
			{
			}
		}
		
		public Controls controls;
		DarkTextureManager dark = new DarkTextureManager();
		
		public void Init (TextFieldDialog.Data initData)
		{
			controls.Init(initData, this);
		}
		
		public void Show (System.Action completeAction)
		{
			Game.GetWindowState().AddWindow(PANEL_NAME);
			// Places the backdrop one unit further along z than the dialog.
			dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));
			
			// Registered as a temporary delegate before the transition starts, so it fires when
			// this transition completes.
			GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
				if(completeAction != null) {
					completeAction();
				}
			});
			
			if(SoundManager.GetSingleton(false)) SoundManager.GetSingleton(false).PlayWindowAppear();
			GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}
		
		public void Hide (System.Action<object> completeAction)
		{
			GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
				Game.GetWindowState().RemoveWindow(PANEL_NAME);
				dark.Destroy();
				if(completeAction != null) {
					completeAction(null);
				}
				// Destroyed last, after the window is unregistered and the caller's action has
				// run.
				Destroy(gameObject);
			});
			
			if(SoundManager.GetSingleton(false)) SoundManager.GetSingleton(false).PlayWindowDisappear();
			GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		}
		
		public GameObject GetGameObject ()
		{
			return gameObject;
		}
		
		public static void Create(Data data)
		{
			GameObject t = (GameObject)GameObject.Instantiate(PrefabsHolder.GetTextFieldDialogPrefab(), new Vector3(0, 120f, -50f), Quaternion.identity);
			t.GetComponent<TextFieldDialog>().Init(data);
			t.GetComponent<TextFieldDialog>().Show(null);
		}
	}
}
