/*
 * Shows saved profiles in a fixed set of slot views and lets the user select, load, create, rename
 * or delete one. Init fills the slots from SaveManager.ProfileList in key order and gives each
 * empty slot the id -index. For example, with three slots and profiles 3 and 7, the slots get ids
 * 3, 7 and -2. Clicking a slot calls setActive, which moves the yellow highlight and lets
 * RefreshButton pick which buttons to show. Dialog callbacks save the change through SaveManager
 * and then refresh the selected view. Create builds the panel from a prefab and runs Init before
 * Show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.SaveSystem;

namespace Veltafen
{
	public class ProfilePanel : Singleton<ProfilePanel>, IPanel, IHudPanel<object>
	{
		#region MyRegion

        public const string PANEL_NAME = "PROFILE_PANEL";
		
		public UIButton renameButton;
		
		public UIButton loadButton;
		
		public UIButton deleteButton;

        public UIButton closeButton;
		
		[SerializeField]
        ProfileView[] profileViews;
		
        /// <summary>
        /// This is the selected slot. Init sets it to the slot of the loaded profile, and
        /// setActive, RefreshButton and every action read it, so Init must run first.
        /// </summary>
        ProfileView currentView;
		

        /// <summary>
        /// This is a dimming layer created in Show and destroyed when Hide's transition ends.
        /// </summary>
        private DarkTextureManager dark = new DarkTextureManager();
		#endregion


		public void Init(object initData) {
            Action<int> isActive = setActive;
			
			closeButton.SetValueChangedDelegate(onClose);

            var profileData = SaveManager.ProfileList;

            // Slots beyond the number of profiles get an empty name and a negative id, which
            // RefreshButton treats as a free slot for creating a profile.
            var idList = new List<int>(profileData.Keys);
            int viewIndex = 0;
            foreach (var view in profileViews)
            {
                if(viewIndex < idList.Count)
                { 
                    view.Init(idList[viewIndex], profileData[idList[viewIndex]].Name, isActive);
                    if (idList[viewIndex] == SaveManager.CurrentProfile.ID)
                        currentView = view;
                }
                else
                    view.Init(-viewIndex, string.Empty, isActive);

                viewIndex++;
            }

			deleteButton.SetValueChangedDelegate(onDelete);
			deleteButton.Text = Localization.GetText("Loc_ProfilePanel_deleteButton");
			
			renameButton.SetValueChangedDelegate(onRename);
			renameButton.Text = Localization.GetText("Loc_ProfilePanel_renameButton");

            RefreshButton(SaveManager.CurrentProfile.ID);
		}


        /// <summary>
        /// The window is registered before the transition starts. The dark layer is placed one unit
        /// further along z than the panel. The completion callback runs when the "Bring In Forward"
        /// transition ends.
        /// </summary>
        public void Show(Action completeAction)
        {
            Game.GetWindowState().AddWindow(PANEL_NAME);
            dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));
            GetComponent<UIPanel>().AddTempTransitionDelegate(
                (p,t) => { 
                    if (completeAction != null)
                        completeAction();
                });

            if (Singleton<SoundManager>.GetSingleton())
                Singleton<SoundManager>.GetSingleton().PlayPanelAppear();


            GetComponent<UIPanel>().StartTransition("Bring In Forward");
        }

        /// <summary>
        /// The window removal, the dark layer teardown, the callback with null and the destruction
        /// of the panel all wait until the "Dismiss Forward" transition has finished.
        /// </summary>
        public void Hide(Action<object> completeAction)
        {
            GetComponent<UIPanel>().AddTempTransitionDelegate(
                (p, t) =>
                {
                    Game.GetWindowState().RemoveWindow(PANEL_NAME);
                    dark.Destroy();

                    if (completeAction != null)
                        completeAction(null);

                    Destroy(gameObject);
                });

            if (Singleton<SoundManager>.GetSingleton())
                Singleton<SoundManager>.GetSingleton().PlayPanelDisappear();

            GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }
		
		/// <summary>
		/// The old selection is reset to white before the search. If no slot has this id,
		/// currentView stays unchanged, and RefreshButton still uses the given id.
		/// </summary>
		private void setActive(int id)
		{
			currentView.profileButton.GetComponent<UIButton>().SetColor(Color.white);
            foreach (var view in profileViews)
                if (view.id == id)
                    currentView = view;

            RefreshButton(id);
		}
		
		/// <summary>
		/// There are three cases. The loaded profile can only be renamed. Another saved profile (id
		/// &gt;= 0) can be loaded, renamed or deleted. A free slot (negative id) shows only the
		/// load button, which is relabelled and rewired to create a profile.
		/// </summary>
		private void RefreshButton(int id)
		{
            currentView.profileButton.GetComponent<UIButton>().SetColor(Color.yellow);
			
			if(id == SaveManager.CurrentProfile.ID) {
				loadButton.gameObject.SetActive(false);
				renameButton.gameObject.SetActive(true);
				deleteButton.gameObject.SetActive(false);
			}
			else if (id>=0) {
				loadButton.gameObject.SetActive(true);
				renameButton.gameObject.SetActive(true);
				deleteButton.gameObject.SetActive(true);
				
				
				loadButton.SetValueChangedDelegate(onLoad);
				loadButton.Text = Localization.GetText("Loc_ProfilePanel_loadButton");
			}
			else {
				loadButton.gameObject.SetActive(true);
				renameButton.gameObject.SetActive(false);
				deleteButton.gameObject.SetActive(false);
				
				loadButton.SetValueChangedDelegate(onCreate);
				loadButton.Text = Localization.GetText("Loc_ProfilePanel_createButton");
			}
		}
		
        private void onCreate(IUIObject btn)
        {
			Debug.Log("Create Profile");
			
			InputNameDialog.Create(new InputData(null, string.Empty),  createComplete, false);
        }

        private void onLoad(IUIObject btn)
        {
			Debug.Log("Load Profile");
			

            // The chosen profile is loaded before the game controller reloads, so the reload picks
            // up the new profile's data. The panel then closes itself.
            SaveManager.loadProfile(currentView.id);
            Singleton<GameController>.GetSingleton().Reload();
			Hide(null);
        }

        private void onRename(IUIObject btn)
        {
            Debug.Log("Rename Profile");
			
			InputNameDialog.Create(new InputData(null, string.Empty), renameComplete, false);
        }
		
		private void onDelete(IUIObject btn)
		{
			Debug.Log("Delete Profile");
			
			InfoIconDialogYesNo.Data data = new InfoIconDialogYesNo.Data {
				Title = Localization.GetText("Loc_DeletePanel_Title"),
				Message = Localization.GetText("Loc_DeletePanel_Message"),
				PositiveButtonTitle = Localization.GetText("Loc_DeletePanel_okButton"),
				NegativeButtonTitle = Localization.GetText("Loc_DeletePanel_closeButton"),
				PositiveAction = deleteComplete,
				Icon = DataResources.Res.GetAvaManager().GetTexture(0)
			};
			
			InfoIconDialogYesNo.Create(data);
		}

		void onClose(IUIObject btn)
		{
			Hide(null);
		}
		
		/// <summary>
		/// SaveManager returns the id of the new profile. The free slot takes that id and name, and
		/// RefreshButton then shows load, rename and delete for it, because it is not the loaded
		/// profile.
		/// </summary>
		private void createComplete(object completeData) {
			string newName = (completeData as CompleteData).name;
			Debug.Log("create new profile " + newName);

            int newId = SaveManager.newProfile(newName);
			
			currentView.refresh(newId, newName);
            RefreshButton(newId);
		}
		
		private void renameComplete(object completeData) {
			string newName = (completeData as CompleteData).name;
			Debug.Log("rename profile " + newName);

            SaveManager.renameProfile(currentView.id, newName);

			// Only renaming the loaded profile also updates the player stats name. Renaming any
			// other profile changes only the save data and the slot.
			if (currentView.id == SaveManager.CurrentProfile.ID)
				Game.GetPlayerStats().SetName(newName);
			currentView.refresh(currentView.id, newName);
		}
		
		/// <summary>
		/// After the delete, every slot is rebuilt from the new profile list, the same way Init
		/// does it. The remaining profiles move up one slot, and the selection goes back to the
		/// loaded profile.
		/// </summary>
		private void deleteComplete() {
			currentView.profileButton.GetComponent<UIButton>().SetColor(Color.white);

            SaveManager.deleteProfile(currentView.id);

			Action<int> isActive = setActive;
			
			var profileData = SaveManager.ProfileList;

            var idList = new List<int>(profileData.Keys);
            int viewIndex = 0;
            foreach (var view in profileViews)
            {
                if (viewIndex < idList.Count)
                {
                    view.Init(idList[viewIndex], profileData[idList[viewIndex]].Name, isActive);
                    if (idList[viewIndex] == SaveManager.CurrentProfile.ID)
                        currentView = view;
                }
                else
                    view.Init(-viewIndex, string.Empty, isActive);

                viewIndex++;
            }

			RefreshButton(currentView.id);
		}
		
		
		
		/// <summary>
		/// The panel is created at z = -30 from the avatar panel prefab. Init must run before Show
		/// so that the slots and currentView are ready when the panel appears.
		/// </summary>
		public static void Create()
		{
			GameObject gob = (GameObject)Instantiate(
                        PrefabsHolder.GetAvatarPanelPrefab(), 
                        new Vector3(0f, 0f, -30f), 
                        Quaternion.identity);
			
			gob.GetComponent<ProfilePanel>().Init(null);
            gob.GetComponent<ProfilePanel>().Show(null);
		}
		
	}
}
