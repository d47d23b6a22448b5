/*
 * Represents one scroll-list row made of a fixed set of GiftView cells. Controls.Init gives cell i
 * the gift at index i and resets the cells beyond the list's end. For example, with five cells and
 * three gifts, cells 0 to 2 show gifts and cells 3 and 4 are blanked. Gifts beyond the number of
 * cells are not shown.
 */
using System;
using System.Collections.Generic;
using Veltafen.Network;
using UnityEngine;

namespace Veltafen
{
    [AddComponentMenu("Network/Gift/Gift View Container")]
    public class GiftViewContainer : MonoBehaviour, IGameObject, IDataView<List<GiftData>>
    {
        #region Controls
        public Controls controls;

        [Serializable]
        public class Controls : BaseViewControls<List<GiftData>>
        {
            public GiftView[] views;

            public override void Init(List<GiftData> data, IGameObject parent)
            {
                base.Init(data, parent);

                for (int i = 0; i < views.Length; i++)
                {
                    if (i < data.Count)
                        views[i].Init(data[i]);
                    else
                        views[i].ResetView();
                }
            }

            /// <summary>
            /// Blanks every cell without touching data.
            /// </summary>
            public override void Reset()
            {
                for (int i = 0; i < views.Length; i++)
                {
                    views[i].ResetView();
                }
            }
        }

        #endregion

        public void Init(List<GiftData> data)
        {
            controls.Init(data, this);
        }

        public void ResetView()
        {
            controls.Reset();
        }

        #region IGameObject implementation

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        #endregion


        /// <summary>
        /// Drops the cell array and the controls when the row is destroyed.
        /// </summary>
        void OnDestroy()
        {
            Debug.Log("OnDestroy GiftViewContainer");
            controls.views = null;
            controls = null;
        
        }
    
    }
}
