/*
 * Hosts the collection browser: collections are laid out two per page in a snapping scroll list,
 * with page dots tracking the snapped page and an optional wishlist strip. Create instantiates the
 * prefab, loads all collections through Init and calls Show. Ids recorded through
 * AddChargedCollection while the panel is open are passed to GameController when Hide's dismiss
 * transition finishes. This happens just before memory is unloaded and the panel is destroyed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen
{

    [AddComponentMenu("Game/Collection/Collection Panel")]
    [RequireComponent(typeof(UIPanel))]
    public class CollectionPanel : Singleton<CollectionPanel>, IPanel, IGameObject, IHudPanel<List<CollectionData>>
    {
        public const string PANEL_NAME = "COLLECTION_PANEL";

        public UIScrollList collectionList;
        public GameObject collectionContainerPrefab;
        public CollectionWishlist collectionWishlist;

        public Controls controls;

        private DarkTextureManager dark = new DarkTextureManager();

        private List<CollectionData> initData;

        private PagePointController pointController = new PagePointController();

        /// <summary>
        /// Gathers ids reported while the panel is open; the list is handed over and replaced with
        /// a new one on hide.
        /// </summary>
        private List<string> chargedCollections = new List<string>();

        public void AddChargedCollection(string collectionId)
        {
            chargedCollections.Add(collectionId);
        }

        public void Init(List<CollectionData> initData)
        {
            this.initData = initData;
            LoadItems();
        }

        public void GoToPage(int page)
        {
            StartCoroutine(CorGoToPage(page));
        }

        /// <summary>
        /// Waits for one frame end before scrolling, and ignores pages outside the list. page is a
        /// container index, and each container holds two collections.
        /// </summary>
        IEnumerator CorGoToPage(int page)
        {
            yield return new WaitForEndOfFrame();
            if (page < collectionList.Count)
            {
                print("scroll list to page " + (float)page/(float)collectionList.Count);
                collectionList.ScrollToItem(page, 0.01f);
            }
        }

        private void LoadItems()
        {
            // Example: 5 collections give i = 0, 2 and 4, so three containers with pages 0, 1 and
            // 2; the last holds collection 4 and a null Collection2.
            for (int i = 0; i < initData.Count; i += 2)
            {
                CollectionData data1 = null;
                CollectionData data2 = null;
                if (i < initData.Count) data1 = initData[i];
                if (i + 1 < initData.Count) data2 = initData[i + 1];

                var container = collectionList.CreateItem(collectionContainerPrefab);

                CollectionAreaContainer.InitData areaData = new CollectionAreaContainer.InitData()
                {
                    Collection1 = data1,
                    Collection2 = data2,
                    Page = i / 2
                };

                container.gameObject.GetComponent<CollectionAreaContainer>().Init(areaData);
            }
            collectionList.AddItemSnappedDelegate(OnSnapped);

            controls.Init(this);
            
            // Called after every container exists, so collectionList.Count equals the page count
            // and one dot is made per page.
            pointController.Init(this, controls.startPagePoint, collectionList.Count);

            if (collectionWishlist != null)
            {
                // Without an initialized player there is no id to look up, so the wishlist shows
                // its reset, offline state instead.
                if (Game.StorageManager.PlayerInitialized())
                    collectionWishlist.Init(NetworkSystem.Instance.GetWishlistManager().GetWishlist(Game.StorageManager.GetUserManager().GetPlayerId()));
                else
                    collectionWishlist.ResetView();
            }

            StartCoroutine(CorPostLoading());
        }

        /// <summary>
        /// Waits for two frame ends, then scrolls the list back to its first position.
        /// </summary>
        IEnumerator CorPostLoading()
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            collectionList.ScrollListTo(0);

        }

        void OnSnapped(IUIListObject obj)
        {
            // The page number stored in the snapped container drives the dot highlight; values
            // outside 0 to Count-1 are ignored.
            int page = obj.gameObject.GetComponent<CollectionAreaContainer>().GetInitData().Page;

            if (page >= 0 && page < collectionList.Count)
            {
                print("SELECT PAGE: " + page);
                pointController.SelectPage(page);
            }
        }

        public void Show(Action completeAction)
        {
            Game.GetWindowState().AddWindow(PANEL_NAME);

            // The backdrop at z -30 lies 3 units further along z than the -33 that Create uses for
            // the panel.
            dark.Create(new Vector3(0, 0, -30));

            GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => { if (completeAction != null) completeAction.Invoke(); });

            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
            }
            GetComponent<UIPanel>().StartTransition("Bring In Forward");
        }

        public void Hide(Action<System.Object> completeAction)
        {
            // The guide arrow is removed at once, before the dismiss transition rather than in the
            // callback.
            Game.GetManualManager().GetMQ0006Controller().DestroyChargeCollectionArrow();
            GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) =>
            {
                Game.GetWindowState().RemoveWindow(PANEL_NAME);

                dark.Destroy();

                if (completeAction != null) completeAction.Invoke(null);

                // Charged ids are handed over only when the close callback runs. A fresh list then
                // replaces the old one, so the list passed on is not cleared under the receiver.
                Singleton<GameController>.GetSingleton(false).HandleChargedCollections(chargedCollections);

                chargedCollections = new List<string>();

                Singleton<MemoryManager>.GetSingleton(false).Unload();

                Destroy(gameObject);
            });
            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
            }
            GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }

        void OnDestroy()
        {
            collectionList = null;
            collectionContainerPrefab = null;
            PrefabsHolder.UnloadCollectionPanelPrefab();
        }

        public GameObject GetGameObject() 
        {
            return gameObject;
        }

        void OnDrawGizmos()
        {
            Gizmos.color = Color.green;
            // Editor aid: marks where the first page dot goes, converting the local startPagePoint
            // to world space.
            Gizmos.DrawSphere(transform.TransformPoint(controls.startPagePoint), 6);
        }

        [Serializable]
        public class Controls
        {
            public Vector3 startPagePoint;
            public UIButton closeButton;

            private IGameObject parent;

            public void Init(IGameObject parent)
            {
                this.parent = parent;
                closeButton.SetValueChangedDelegate(OnClose);
            }

            void OnClose(IUIObject btn)
            {
                // The close button reaches the panel through the parent's GameObject and closes it
                // with no callback.
                parent.GetGameObject().GetComponent<CollectionPanel>().Hide(null);
            }
        }

        public static void Create()
        {
            GameObject collectionPanel = (GameObject)Instantiate(PrefabsHolder.GetCollectionPanelPrefab(), new Vector3(0, 120, -33), Quaternion.identity);
            collectionPanel.GetComponent<CollectionPanel>().Init(Game.GetCollectionResourceManager().GetCollections());
            collectionPanel.GetComponent<CollectionPanel>().Show(null);
        }
    }
}
