/*
 * Profile list entry that shows a name in a SpriteText and reports its id through the Init
 * callback when its button changes value.
 */
using System;
using UnityEngine;

namespace Veltafen
{
    public class SimpleProfileView : ProfileView
    {

        public SpriteText textProfile;

        private string nameProfile;
        
        public override void Init(int id, string nameProfile, Action<int> isActiveAct)
        {
            isActive = isActiveAct;
            refresh(id, nameProfile);
            // Init must run before the button is used, because OnButton invokes the stored
            // callback directly.
            profileButton.SetValueChangedDelegate(OnButton);
        }

        public override void refresh(int id, string newName)
        {
            this.id = id;
            this.nameProfile = newName;
			textProfile.Text = nameProfile;
        }
        public new void OnButton(IUIObject btn)
        {
            isActive(id);
        }
    }
}
