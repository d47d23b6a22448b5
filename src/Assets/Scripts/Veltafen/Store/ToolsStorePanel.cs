/*
 * Acts as the tools tab of the shop. Enabling it records Tools as the shop's open tab, which the
 * inventory button later uses. Update fills the panel with the shop's tool list once, on the first
 * frame the shop reports itself visible.
 */
namespace Veltafen
{
    using System.Collections.Generic;
    using Veltafen.DataResources;
    using UnityEngine;

    [AddComponentMenu("Game/Store/Tools Store Panel")]
    public class ToolsStorePanel : StorePanel<ToolsStoreView, List<IStoreElementData>, IStoreElementData>
    {
        // Function call every time when the panel gets activated.
        public override void OnEnable()
        {
            base.OnEnable();
            Singleton<Shop>.GetSingleton(false).SetOpenedTab(OpenedTabType.Tools);
        }

        public void StoreWasShown()
        {       
        }

        private void Update()
        {
            // Shop.visible becomes true only when the show transition ends, so filling waits for
            // the animation, and the initialized flag keeps it to a single run.
            if (!this.initialized && Singleton<Shop>.GetSingleton(false).IsVisible())
            {
                this.initialized = true;
                this.Init(Singleton<Shop>.GetSingleton(false).GetInitData().Tools);
            }
        }
    }
}
