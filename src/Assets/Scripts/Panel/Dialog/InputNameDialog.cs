/*
 * Shows a modal dialog that lets the player type a name, filters it as it is typed and stores it
 * when confirmed. InputNameDialog is built by its static Create, which instantiates the prefab,
 * then calls Init, SetHideAction and Show in that order. Init prefills the field from InputData
 * and registers the button and validation handlers. OnOk accepts the name only if it is non-blank
 * and not the localized placeholder, saves it, and then calls Hide. Hide tears down the window
 * registration, the dark overlay and the object once the dismiss transition runs its delegate.
 * InputNameDialogNew is a self-contained variant that also implements Show itself and never passes
 * data to its hide callback.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen {
	/// <summary>
	/// Carries the accepted name to the hide callback; an instance exists only after a confirmed OK
	/// in a standalone build.
	/// </summary>
	public class CompleteData
	{
		public string name;
	}

	public class InputNameDialog : BasePanel<object>
	{
		[SerializeField]
		private UIButton okButton,
		closeButton;
		
		[SerializeField]
		private UITextField nameTextField;
		
		[SerializeField]
		private SpriteText errorText;

		/// <summary>
		/// Set by SetHideAction and used only by OnOk; OnClose hides with null, so this callback
		/// runs only after a name is accepted.
		/// </summary>
		private System.Action<object> hideAction;

		/// <summary>
		/// Stays null unless OnOk ran in a standalone build, so non-standalone callbacks receive
		/// null.
		/// </summary>
		private CompleteData data;

		public InputNameDialog() 
		{
		}

		public void SetHideAction(System.Action<object> action)
		{
			hideAction = action;
		}

		public override string GetPanelName()
		{
			return "INPUT_NAME_DIALOG";
		}

		/// <summary>
		/// Both branches wire the close button and prefill from InputData. Only the non-standalone
		/// branch caps the field at 8 characters, and only standalone builds give the field input
		/// focus.
		/// </summary>
		public override void Init(object initData)
		{
			base.Init(initData);

			if (CrSettings.EnableStandaloneBuild)
			{
	            closeButton.SetValueChangedDelegate(OnClose);
	            if (initData is InputData)
	                nameTextField.Text = ((InputData)initData).Name;
			}
			else
			{
				closeButton.SetValueChangedDelegate(OnClose);
				if (initData is InputData)
					nameTextField.Text = ((InputData)initData).Name;
	            nameTextField.maxLength = 8;
			}

            // Every edit passes through Validate, which returns the filtered text and moves the
            // caret via pos.
            nameTextField.SetValidationDelegate(Validate);
			okButton.SetValueChangedDelegate(OnOk);

			if (CrSettings.EnableStandaloneBuild)
			{
	            UIManager.instance.FocusObject = nameTextField;
			}
		}

		private void SetError()
		{
			errorText.SetColor(new Color(1,0,0,1));
			errorText.Text = Localization.GetText("input_name_dlg_error_text");
		}

		private void SetNormal()
		{
			errorText.SetColor(new Color(0,0,0,1));
			errorText.Text = Localization.GetText("s7_type_name");
		}

		/// <summary>
		/// Resets the prompt, keeps only letters, digits and spaces, cuts to 10 characters and puts
		/// the caret at the end. For example, "Al!ex_99 x" becomes "Alex99 x" with pos 8. Null is
		/// returned unchanged with pos 0.
		/// </summary>
		string Validate(UITextField tf, string text, ref int pos)
		{
			SetNormal();

			if(text != null)
			{
				if(text.Length>0)
				{
					string _text = string.Empty;
					
					for (int i=0; i<text.Length; ++i)
					{
						if(char.IsLetterOrDigit(text[i]) || text[i] == ' ')
							_text += text[i];
					}
					
					text = _text;
					
					if(text.Length > 10)
					{
						text = text.Substring(0, 10);
					}
					
					pos = text.Length;
				} else {
					pos = 0;
				}
			} else {
				pos = 0;
			}
			
			return text;
		}
		
		/// <summary>
		/// Applies the same character filter but cuts to 16 characters, then writes the result back
		/// into the field. Null or empty text is written back as is.
		/// </summary>
		private void OnTextChanged(IUIObject btn)
		{
			SetNormal();
			
			string t = nameTextField.Text;
			
			if(t != null && t.Length > 0)
			{
				string text = string.Empty;
				
				for (int i=0; i<t.Length; ++i)
				{
					if(char.IsLetterOrDigit(t[i]) || t[i] == ' ')
						text += t[i];
				}
				
				t = text;
				
				if(t.Length > 16)
				{
					t = t.Substring(0, 16);
				}
			}
			
			nameTextField.Text = t;
		}

		/// <summary>
		/// Three checks must pass: the text is non-empty, it is not only whitespace, and its
		/// trimmed form differs from the localized placeholder. Any failure shows the red error
		/// prompt and leaves the dialog open.
		/// </summary>
		private void OnOk(IUIObject btn)
		{
            if (nameTextField.Text.Length>0)
            {
                if(!string.IsNullOrEmpty(nameTextField.Text.Trim()))
                {
                	if (nameTextField.Text.Trim() != Localization.GetText("s7_choose_your_name"))
                	{
						// The standalone path saves first and keeps the name only in data for the
						// callback. The other path stores the name in player stats, writes the
						// user record only for an initialized player, and then saves.
						if (CrSettings.EnableStandaloneBuild)
						{
		                	Game.Save();

	                        data = new CompleteData {
	                            name = nameTextField.Text
	                        };
						}
						else
						{
	                    	Game.GetPlayerStats().SetName(nameTextField.Text);
	    
		                    if (Game.StorageManager.PlayerInitialized())
		                    {
		                        string name = Game.GetPlayerStats().GetName();
		                        int level = Game.GetPlayerStats().GetLevel();
		                        int avatar = Game.GetPlayerStats().GetAvatar();
		
		                        Game.StorageManager.WriteUser(name, level, avatar);
		                    }
		
		                    Game.Save();
						}

                    	Hide(hideAction);
					}
					else
					{
						SetError();
					}
				}
				else
				{
					SetError();
				}
			} else 
			{
				SetError();
			}
		}

		private void OnClose(IUIObject btn)
		{
			Hide(null);
		}
		
		/// <summary>
		/// The cleanup is registered on the panel before DismissForward starts the transition, so
		/// it runs when that transition reports back. The callback fires before the sound plays and
		/// before the object is destroyed. The sound plays only if a SoundManager instance exists.
		/// </summary>
		public override void Hide(System.Action<object> completeAction)
		{
			this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
			                                       {
				Game.GetWindowState().RemoveWindow(GetPanelName());
				dark.Destroy();
				
				if (completeAction != null)
				{
					completeAction(data);
				}

                if (Singleton<SoundManager>.GetSingleton(false))
                {
                    Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
                }
				
				GameObject.Destroy(this.gameObject);
			});
			
			this.Panel().DismissForward();
		}


        /// <summary>
        /// Places the prefab at (0, 120, -200). On first start the close button is hidden, so OK is
        /// the only way out. Init must precede Show so that the handlers and the prefilled text are
        /// in place when the panel appears.
        /// </summary>
        public static void Create(object data = null, System.Action<object> hideAction = null, bool firstStart = false)
        {
            Debug.Log("Create Input Dialog");
            GameObject obj = null;
            if (firstStart)
            {
                obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetInputNameDialogPrefab(), 0, 120, -200);
                obj.GetComponent<InputNameDialog>().closeButton.gameObject.SetActive(false);
            }
            else
            {
                obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetInputNameDialogPrefab(), 0, 120, -200);
            }
            obj.GetComponent<InputNameDialog>().Init(data);
            obj.GetComponent<InputNameDialog>().SetHideAction(hideAction);
            obj.GetComponent<InputNameDialog>().Show(null);
        }
	}

	/// <summary>
	/// A standalone panel with no build-mode branches; it always writes to player stats on OK and
	/// always passes null to its hide callback.
	/// </summary>
	public class InputNameDialogNew : MonoBehaviour, IPanel, Veltafen.IHudPanel<object>
	{
		[SerializeField]
		private UIButton okButton,
		closeButton;
		
		[SerializeField]
		private UITextField nameTextField;
		
		[SerializeField]
		private SpriteText errorText;

		/// <summary>
		/// Created in Show one unit behind the panel on z and destroyed in Hide's transition
		/// delegate.
		/// </summary>
		public DarkTextureManager dark = new DarkTextureManager();

		private string PANEL_NAME = "INPUT_NAME_DIALOG";

		public InputNameDialogNew() 
		{
		}

		/// <summary>
		/// Reads the name through an InputData cast and caps the field at 8 characters.
		/// </summary>
		public void Init(object initData)
		{
			closeButton.SetValueChangedDelegate(OnClose);
            InputData input = initData as InputData;
			
			closeButton.SetValueChangedDelegate(OnClose);
			nameTextField.Text = input.Name;
			nameTextField.maxLength = 8;
			nameTextField.SetValidationDelegate(Validate);
			okButton.SetValueChangedDelegate(OnOk);
		}
		
		/// <summary>
		/// Registers the window under PANEL_NAME and creates the overlay. It queues completeAction
		/// to run when the "Bring In Forward" transition reports back, and plays the appear sound
		/// only if a SoundManager exists.
		/// </summary>
		public void Show(System.Action completeAction)
		{
			Game.GetWindowState().AddWindow(PANEL_NAME);
			
			dark.Create(StandardPositions.GetCenterVectorOnZ(this.transform.position.z + 1));
			
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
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
			
			GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}
		
		/// <summary>
		/// Unlike InputNameDialog.Hide, the disappear sound plays as soon as dismissal starts, not
		/// in the transition delegate. Window removal, overlay destruction, the callback and object
		/// destruction all wait for the transition.
		/// </summary>
		public void Hide(System.Action<object> completeAction)
		{
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
			                                                  {
				Game.GetWindowState().RemoveWindow(PANEL_NAME);
				dark.Destroy();
				
				if (completeAction != null)
				{
					completeAction(null);
				}
				
				GameObject.Destroy(this.gameObject);
			});

            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
            }
			
			GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		}

		private void SetError()
		{
			errorText.SetColor(new Color(1,0,0,1));
			errorText.Text = Localization.GetText("input_name_dlg_error_text");
		}
		
		private void SetNormal()
		{
			errorText.SetColor(new Color(0,0,0,1));
			errorText.Text = Localization.GetText("s7_type_name");
		}
		
		/// <summary>
		/// Same filter as in InputNameDialog, but text is cut to 16 characters, so
		/// "ABCDEFGHIJKLMNOPQR" becomes "ABCDEFGHIJKLMNOP" with pos 16.
		/// </summary>
		string Validate(UITextField tf, string text, ref int pos)
		{
			SetNormal();
			
			if(text != null)
			{
				if(text.Length>0)
				{
					string _text = string.Empty;
					
					for (int i=0; i<text.Length; ++i)
					{
						if(char.IsLetterOrDigit(text[i]) || text[i] == ' ')
							_text += text[i];
					}
					
					text = _text;
					
					if(text.Length > 16)
					{
						text = text.Substring(0, 16);
					}
					
					pos = text.Length;
				} else {
					pos = 0;
				}
			} else {
				pos = 0;
			}
			
			return text;
		}
		
		private void OnTextChanged(IUIObject btn)
		{
			SetNormal();
			
			string t = nameTextField.Text;
			
			if(t != null && t.Length > 0)
			{
				string text = string.Empty;
				
				for (int i=0; i<t.Length; ++i)
				{
					if(char.IsLetterOrDigit(t[i]) || t[i] == ' ')
						text += t[i];
				}
				
				t = text;
				
				if(t.Length > 16)
				{
					t = t.Substring(0, 16);
				}
			}
			
			nameTextField.Text = t;
		}
		
		/// <summary>
		/// Uses the same three acceptance checks as InputNameDialog.OnOk. It always updates player
		/// stats and saves, then hides without passing data.
		/// </summary>
		private void OnOk(IUIObject btn)
		{
			if (nameTextField.Text.Length>0)
			{
				if(!string.IsNullOrEmpty(nameTextField.Text.Trim()))
				{
					if (nameTextField.Text.Trim() != Localization.GetText("s7_choose_your_name"))
                	{
						Game.GetPlayerStats().SetName(nameTextField.Text);

                        if (Game.StorageManager.PlayerInitialized())
                        {
                            string name = Game.GetPlayerStats().GetName();
                            int level = Game.GetPlayerStats().GetLevel();
                            int avatar = Game.GetPlayerStats().GetAvatar();

                            Game.StorageManager.WriteUser(name, level, avatar);
                        }

                        Game.Save();
						
						Hide(null);
					}
					else
					{
						SetError();
					}
				}
				else
				{
					SetError();
				}
			} else 
			{
				SetError();
			}
		}
		
		private void OnClose(IUIObject btn)
		{
			Hide(null);
		}

		/// <summary>
		/// Places the prefab at (0, 120, -50), nearer on z than InputNameDialog.Create, and
		/// initializes it with null data before showing it.
		/// </summary>
		public static void Create()
		{
			GameObject obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetInputNameDialogPrefab(), 0, 120, -50);
			obj.GetComponent<InputNameDialog>().Init(null);
			obj.GetComponent<InputNameDialog>().Show(null);
		}

	}
}
