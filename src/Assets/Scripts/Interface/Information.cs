/*
 * Wraps the help panel for callers without init data: the parameterless Init and Show pass null to
 * the base versions, and the close button hides the panel.
 */
using UnityEngine;

namespace Veltafen
{
    // the HUD's help panel (with the news tab where the network build has it)
    [RequireComponent(typeof(UIPanel))]
    public class Information : BasePanel<object>, IGameObject
    {
        public const string PANEL_NAME = "INFORMATION_PANEL";

        public UIButton closeButton;

        public override string GetPanelName()
        {
            return PANEL_NAME;
        }

        public void Init()
        {
            // The null argument selects the base Init(object), not this method, so there is no
            // recursion.
            Init(null);
            closeButton.SetValueChangedDelegate(OnClose);
        }

        public void Show()
        {
            Show(null);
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
