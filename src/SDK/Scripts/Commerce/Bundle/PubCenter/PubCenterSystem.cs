/*
 * Provides the static and interstitial ad roles for PubCenter with local placeholder behaviour:
 * fetch calls only raise flags, and showing an interstitial builds a UI container from Resources.
 * showInterstutial only records a request in state. The per-frame Update picks it up and starts a
 * coroutine that waits one second before creating a container and a close button, whose click
 * destroys the container. Init stores the creation callback without invoking it.
 */
using System.Collections;
using System.Collections.Generic;

using MIVIZA.Commerce.Settings;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MIVIZA.Commerce
{
    public class PubCenterSystem : CommerceSystem, IStaticSystem, IInterstutialSystem
    {
        GameObject container;
        /// <summary>
        /// Interstitial step: 3 means a show was requested but Update has not picked it up yet, and
        /// 1 means Update has passed it to the delayed creation coroutine.
        /// </summary>
        int state;

        public PubCenterSystem() { }

        public override void Init(UnityAction<bool> callback)
        {
            callbackCreate = callback;
        }

        public override void setAutoLoad()
        {
            isAutoLoad = true;
        }

        public override bool isLoadCurrent()
        {
            return isLoad;
        }

        public override void Final()
        {
        }

        #region Interstutial;

        public bool isFetchedInterstutial { get; private set; }

        public void fetchInterstutial()
        {
            isFetchedInterstutial = true;
        }

        public void showInterstutial(UnityAction<bool> result)
        {
            callbackAction = result;
            Debug.Log("Pub Center Show Interstutial");
            // Nothing is displayed here; the request waits for the next Update.
            state = 3;
        }

        void Update()
        {
            if (state == 3)
            {
                // State moves off 3 before the coroutine starts, so one request starts only one
                // coroutine even though Update runs every frame.
                state = 1;
                StartCoroutine(cor_CreateContainer());
            }
        }

        IEnumerator cor_CreateContainer()
        {
            yield return new WaitForSeconds(1);
            // State is checked again after the one-second wait, and creation is skipped if it
            // changed in the meantime.
            if (state == 1)
            {
                container = (GameObject)Instantiate(Resources.Load("MIVIZA/Container"));
                // The container is parented under this system's object, and the close button is
                // parented under the container.
                container.transform.SetParent(gameObject.transform);
                GameObject close = (GameObject)Instantiate(Resources.Load("MIVIZA/CloseUI"));
                close.transform.SetParent(container.transform);
                // Clicking close destroys the container, which also removes the button beneath it.
                close.GetComponent<Button>().onClick.AddListener(onClose);
            }

        }

        void onClose()
        {
            Destroy(container);
        }

        #endregion;

        #region Static;

        public bool IsFetchedStatic
        {
            get;
            private set;
        }

        public void fetchStatic()
        {
            IsFetchedStatic = true;
        }

        public void showStatic(UnityAction<bool> result)
        {
            callbackAction = result;
        }

        public void hideStatic()
        {
        }

        #endregion;

    }
}
