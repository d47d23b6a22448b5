/*
 * Tells the player that a collection is complete and offers to open the collection panel at that
 * collection's page. Create instantiates the prefab. Init then fills the name, text and texture
 * and wires the buttons, and Show registers the window and plays the bring-in. Either close button
 * only hides the dialog. The go-to button also hides first, then opens the collection panel from
 * Hide's callback, after this dialog has been unregistered.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	[RequireComponent(typeof(UIPanel))]
	[AddComponentMenu("Game/Panels/Dialogs/Full Collection Dialog")]
	public class FullCollectionDialog : MonoBehaviour, IPanel, Veltafen.IHudPanel<CollectionData>
	{
		public const string PANEL_NAME = "COLLECTIN_FULL_DIALOG";

		private CollectionData data;

		[SerializeField]
		private SpriteText collectionName;
		
		[SerializeField]
		private SpriteText dialogText;

		[SerializeField]
		private SpriteBase collectionTexture;

		[SerializeField]
		private UIButton gotoCollectionsButton;

		[SerializeField]
		private UIButton closeButton;
		
		[SerializeField]
		private UIButton closeSmallButton;

		private DarkTextureManager dark = new DarkTextureManager();

		public FullCollectionDialog()
		{
		}

		public void Init(CollectionData initData)
		{
			this.data = initData;

			collectionName.Text = data.GetName();

			// The %collection% placeholder in the localized text is replaced by the collection
			// name.
			string txt = TextUtils.ReplaceVar(Localization.GetText("collection_full_text"), "%collection%", data.GetName());

			dialogText.Text = txt;

			collectionTexture.SetTex(data.GetTexture());

			gotoCollectionsButton.SetValueChangedDelegate(OnGotoCollections);

			closeButton.SetValueChangedDelegate(OnClose);
			closeSmallButton.SetValueChangedDelegate(OnClose);
		}

		public void Show(System.Action completeAction)
		{
			Game.GetWindowState().AddWindow(PANEL_NAME);
			
			// The dark texture is centred and placed one unit further along z than the dialog.
			dark.Create(StandardPositions.GetCenterVectorOnZ(this.transform.position.z + 1));

			this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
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
			
			this.Panel().BringInForward();
		}

		public void Hide(System.Action<object> completeAction)
		{
			this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
			                                       {
				Game.GetWindowState().RemoveWindow(PANEL_NAME);
				dark.Destroy();
				
				if (completeAction != null)
				{
					completeAction(null);
				}

				Destroy(this.gameObject);
			});

            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayWindowDisappear();
            }
			
			this.Panel().DismissForward();
		}

		void OnGotoCollections(IUIObject btn)
		{
			// The collection panel is built inside Hide's callback, so it appears only after this
			// dialog's window name is removed and its dark texture destroyed.
			Hide(delegate (object te) 
			{
				GameObject collectionsObj = ObjectUtils.CreateGameObject(PrefabsHolder.GetCollectionPanelPrefab(), 0,120,-33);
				CollectionPanel cp = collectionsObj.GetComponent<CollectionPanel>();

				cp.Init(Res.GetCollectionDataManager().GetCollections());
				cp.Show(
					delegate()
					{
						int page = 0;

						var list = Res.GetCollectionDataManager().GetCollections();

						// The page is the collection's list index divided by two, which places two
						// collections on each page: index 5 gives page 2. If no id matches, page
						// stays 0.
						for (int i = 0; i < list.Count; i++)
						{
							if (data.GetId() == list[i].GetId())
							{
								page = i / 2;
								break;
							}
						}

						cp.GoToPage(page);
					}				
				);
			});
		}

		void OnClose(IUIObject btn)
		{
			Hide(null);
		}

		/// <summary>
		/// Unlike ConfirmDialog.ShowDialog, this makes no ExistWindow check, so each call creates a
		/// new dialog.
		/// </summary>
		public static void Create(CollectionData cd)
		{
			GameObject obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetCollectionFullDialogPrefab(), 0, 120, -110);
			
			obj.GetComponent<FullCollectionDialog>().Init(cd);
			obj.GetComponent<FullCollectionDialog>().Show(null);
		}
		
		void OnDisable()
		{
			// Removes the window name if the object is disabled while still registered. After a
			// normal Hide the name is already gone, so the Destroy in Hide's callback leads here
			// to no change.
			if (Game.GetWindowState().ExistWindow(PANEL_NAME))
			{
				Game.GetWindowState().RemoveWindow(PANEL_NAME);
			}
		}
	}
	
}
