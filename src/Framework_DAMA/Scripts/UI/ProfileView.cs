/*
 * Base for profile list entries: subclasses store the click callback in isActive, and OnButton
 * passes this entry's id to it.
 */
using System;
using UnityEngine;


namespace Veltafen
{
    public abstract class ProfileView : MonoBehaviour
    {
        public UIButton profileButton;
        protected Action<int> isActive;

        public int id;
		

        public void OnButton(IUIObject btn)
        {
            isActive(id);
        }


        public abstract void Init(int id, string nameProfile, Action<int> isActiveAct);
        public abstract void refresh(int id, string newName);

	
    }
}
