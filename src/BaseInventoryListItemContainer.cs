/*
 * Abstract base for a MonoBehaviour that shows a list of D items. Subclasses supply Init and
 * ResetView, and the base keeps a page number that callers set and read.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen;

namespace Veltafen
{
    public abstract class BaseInventoryListItemContainer<D> : MonoBehaviour, IGameObject, IDataView<List<D>>
    {
        public abstract void Init(List<D> data);
        public abstract void ResetView();
        /// <summary>
        /// Any int is stored as given, with no range check.
        /// </summary>
        private int page;

        public void SetPage(int pg)
        {
            page = pg;
        }
        public int GetPage()
        {
            return page;
        }

        /// <summary>
        /// GetGameObject
        /// </summary>
        /// <returns> GameObject </returns>
        public GameObject GetGameObject()
        {
            return this.gameObject;
        }
    }
}
