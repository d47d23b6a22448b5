/*
 * News tab panel. On enable, when it is not yet initialized and the network feature is on, it
 * fetches news from the network system's news manager. It then creates one list item per NewsData
 * from the newsContainer prefab.
 */
using UnityEngine;
using Veltafen;
using Veltafen.Network;
using System.Collections.Generic;

namespace Veltafen
{
    public class _News : Singleton<_News>, ITabPanel<List<NewsData>>
    {
        #region Fields

        private bool initialized;

        #endregion

        #region Inspector

        public UIScrollList scrollList;
        public GameObject newsContainer;

        #endregion

        #region Monobehaviour methods

        void OnEnable()
        {
            if (!IsInitialized() && GameSettings.EnableNetworkFeature)
            {
                Init(NetworkSystem.Instance.GetNewsManager().GetNews());
            }
        }

        #endregion

        public void Init(List<NewsData> data)
        {
            // Appends without clearing first. ResetPanel empties the list but leaves initialized
            // true, so OnEnable will not rebuild it afterwards.
            foreach (NewsData dataItem in data)
            {
                IUIListObject container = scrollList.CreateItem(newsContainer);
                container.gameObject.GetComponent<NewsContainer>().Init(dataItem);
            }
            initialized = true;
        }

        public bool IsInitialized()
        {
            return initialized;
        }

        public void ResetPanel()
        {
            scrollList.ClearList(true);
        }

        public void InformationWasShown()
        {
            
        }


        // == Memory cleaning
        void OnDestroy()
        {
            scrollList = null;
            newsContainer = null;
        }
    }
}
