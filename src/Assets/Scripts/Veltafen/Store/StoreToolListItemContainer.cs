/*
 * Makes up one page of the tools store. The nested Controls binds each item to a ToolsStoreView
 * slot, up to the number of slots, and resets every slot that has no item.
 */
namespace Veltafen
{
    using System.Collections.Generic;
    using System.Linq;
    using Veltafen.DataResources;
    using UnityEngine;
    using Math = System.Math;

    public class StoreToolListItemContainer : BaseStoreListItemContainer<IStoreElementData>
    {
        public Controls controls;

        /// <summary>
        /// Receives the slice of at most four items that StorePanel prepared for this page.
        /// </summary>
        public override void Init(List<IStoreElementData> data)
        {
            this.controls.Init(data, this);
        }

        public override void ResetView()
        {
            this.controls.Reset();
        }

        /// <summary>
        ///  Очищение полей.
        /// </summary>
        private void OnDestroy()
        {
            this.controls.views = null;
        }

        [System.Serializable]
        public class Controls
        {
            public ToolsStoreView[] views;

            private List<IStoreElementData> data;
            private IGameObject parent;

            public void Init(List<IStoreElementData> items, IGameObject parent)
            {
                this.data = items;
                this.parent = parent;

                // For example, with 3 items and 4 views, views 0 to 2 show items 0 to 2 and view 3
                // is reset; items beyond views.Length would not be shown.
                for (int i = 0; i < Math.Min(this.data.Count, this.views.Length); i++)
                {
                    this.views[i].Init(this.data.ElementAt(i));
                }

                if (this.data.Count < this.views.Length)
                {
                    for (int i = this.data.Count; i < this.views.Length; i++)
                    {
                        this.views[i].ResetView();
                    }
                }
            }

            /// <summary>
            /// Clears every slot, whether or not it currently shows an item.
            /// </summary>
            public void Reset()
            {
                foreach (ToolsStoreView view in this.views)
                {
                    view.ResetView();
                }
            }
        }
    }
}
