/*
 * Fills one list item with up to two collection frames from its InitData and keeps that data for
 * GetInitData.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
    // a page of the collections list: two collections
    [RequireComponent(typeof(UIListItemContainer))]
    [AddComponentMenu("Game/Collection/Collection Area Container")]
    public class CollectionAreaContainer : MonoBehaviour, IGameObject, IDataView<CollectionAreaContainer.InitData>
    {
        public class InitData
        {
            public CollectionData Collection1 { get; set; }
            public CollectionData Collection2 { get; set; }
            public int Page { get; set; }
        }

        public ChargeCollectionFrame collection1;
        public ChargeCollectionFrame collection2;

        private InitData initData;

        public void Init(InitData data)
        {
            initData = data;
            InitArea(collection1, data.Collection1);
            InitArea(collection2, data.Collection2);
        }

        /// <summary>
        /// A null collection resets and hides its frame, so an item whose Collection2 is null shows
        /// only the first frame.
        /// </summary>
        private void InitArea(ChargeCollectionFrame frame, CollectionData data)
        {
            if (data != null)
            {
                // The frame is activated before Init, so a frame hidden by an earlier null becomes
                // visible again when the item is reused.
                frame.gameObject.SetActive(true);
                frame.Init(data);
            }
            else
            {
                frame.ResetView();
                frame.gameObject.SetActive(false);
            }
        }

        public InitData GetInitData()
        {
            return initData;
        }

        public void ResetView()
        {
            // Resets both frames but leaves their active state unchanged.
            collection1.ResetView();
            collection2.ResetView();
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }
    }
}
