/*
 * Cycles promo banners through one banner object that slides between a hidden and a shown
 * position. Init builds the object and must run before showStatic, which starts the cycle. Update
 * then counts time and calls updateStateAnimation whenever the current phase ends, alternating
 * between hiding and loading the next banner, and showing it. Clicking a banner ends the current
 * phase at once and reports its id to storage, and the object is destroyed once the list is empty.
 */
using UnityEngine;
using MIVIZA;
using MIVIZA.ZenvaRo;

namespace MIVIZA.Promo
{
    public class PromoStaticAnimationSystem : PromoSystem
    {
        private GameObject staticBanner;

        private float finishTimeShow;
        private float finishTimeHide;
        private Vector3 showPosition;
        private Vector3 hidePosition;

        private float currentTime;
        private float finishTime;
        private int currentBanner;
        private bool isAnimation;
        private bool isShow;

        public PromoStaticAnimationSystem() : base()
        {
        }

        public void showStatic()
        {
            if (storage.BannerList.Count == 0)
            {
                if (staticBanner != null)
                {
                    GameObject.Destroy(staticBanner);
                }
                return;
            }

            staticBanner.SetActive(true);
            isShow = false;
            isAnimation = true;

            // Together with the load inside updateStateAnimation this advances twice, so with
            // three banners the first shown is index 1; with one banner both land on index 0.
            initNewBanner();
            updateStateAnimation();
        }

        public void hideStatic()
        {
            if (staticBanner != null)
            {
                staticBanner.GetComponent<TranslateSample>().stopAnimation();
                staticBanner.transform.position = hidePosition;
                staticBanner.SetActive(false);
            }
        }

        public override void Init(UnityEngine.Events.UnityAction<bool> callback)
        {
            showPosition = Settings.PromoSettings.Static_Position;
			// The hidden point lies back along the slide direction: show (0,-300,0), direction
			// (0,1) and distance 200 give (0,-500,0).
			hidePosition = showPosition - (Vector3)(Settings.PromoSettings.Static_Direction * Settings.PromoSettings.Static_StartDistanсe);

			staticBanner = GameObject.Instantiate(Resources.Load<GameObject>(Utils.BannerPrefabPath));
            staticBanner.AddComponent<TranslateSample>();
            staticBanner.transform.SetParent(this.gameObject.transform);

            staticBanner.transform.position = hidePosition;
            staticBanner.SetActive(false);

            // Starts at -1 so the first initNewBanner lands on index 0.
            currentBanner = -1;
            callback.Invoke(true);
        }

        private void forceHide()
        {
            isShow = false;
            updateStateAnimation();
        }

        private void initNewBanner()
        {
            currentBanner++;
            if (currentBanner >= storage.BannerList.Count)
            {
                currentBanner = 0;
            }

            PromoItem item = storage.BannerList[currentBanner];

            // Phase lengths include the slide time: IntervalM 10 and Static_TimeMoved 1 give an
            // 11-second hidden phase.
            finishTimeHide = item.IntervalM + Settings.PromoSettings.Static_TimeMoved;
            finishTimeShow = item.IntervalZ + Settings.PromoSettings.Static_TimeMoved;

            Texture2D tex = storage.getTexture(item.BannerID, string.Empty);

            staticBanner.GetComponent<BannerObject>().Init(item, tex, click, Settings.PromoSettings.Static_SizeBanner, false);
            staticBanner.GetComponent<BannerObject>().ActiveButton = true;
        }

        private void click(string bannerID)
        {
            // Setting the elapsed time equal to the phase length makes the next Update switch
            // phase immediately.
            currentTime = finishTime;
            staticBanner.GetComponent<BannerObject>().ActiveButton = false;

            storage.destroyClickCallback(bannerID);
            if (storage.BannerList.Count == 0)
            {
                GameObject.Destroy(staticBanner);
            }
        }

        private void updateStateAnimation()
        {
            // Unity objects compare as null once destroyed, so calls after the list empties do
            // nothing.
            if (!staticBanner) return;

            if (isShow)
            {
                finishTime = finishTimeShow;
                staticBanner.GetComponent<TranslateSprite>().setAnimation(Settings.PromoSettings.Static_TimeMoved, showPosition);
            }
            else
            {
                // The hidden phase uses the outgoing banner's length, read before initNewBanner
                // loads the next banner, whose IntervalZ then times the shown phase.
                finishTime = finishTimeHide;
                staticBanner.GetComponent<TranslateSprite>().setAnimation(Settings.PromoSettings.Static_TimeMoved, hidePosition);
                initNewBanner();
            }

            isShow = !isShow;
            currentTime = 0;
        }

        private void Update()
        {
            if (!isAnimation) return;

            currentTime += Time.deltaTime;
            if (currentTime >= finishTime)
            {
                updateStateAnimation();
            }
        }
    }
}
