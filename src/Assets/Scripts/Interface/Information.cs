using System;
using UnityEngine;

namespace Veltafen
{
    // the HUD's help panel (with the news tab where the network build has it)
    [RequireComponent(typeof(UIPanel))]
    public class Information : Singleton<Information>, IGameObject
    {
        public const string PANEL_NAME = "INFORMATION_PANEL";

        public UIButton closeButton;

        private DarkTextureManager dark = new DarkTextureManager();

        public void Init()
        {
            closeButton.SetValueChangedDelegate(OnClose);
        }

        public void Show()
        {
            Game.GetWindowState().AddWindow(PANEL_NAME);

            dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1f));

            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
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
                Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
            }

            GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        private void OnClose(IUIObject btn)
        {
            Hide(null);
        }
    }
}
