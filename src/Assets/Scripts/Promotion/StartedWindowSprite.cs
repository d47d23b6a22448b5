/*
 * Builds the started window: a carousel of every stored banner, a description panel for the
 * central banner, localized captions, and a play button that loads the next scene. Init needs the
 * serialized buttons and texts to be assigned, and it builds the slider first because the
 * description reads the slider's central banner. Each frame, Update watches the slider's state so
 * it can hide the description while sliding and then show the new central banner's text.
 */
using UnityEngine;
using UnityEngine.UI;
using MIVIZA.ZenvaRo;

namespace MIVIZA.Promo
{
    public class StartedWindowSprite : AbstractPromoStartedWindow
    {
        private PromoStorage storage;

        public GameObject desc;
        public Button playButton;

        public Button leftButton;
        public Button rightButton;

        public Text mainText;
        public Text upperText;
        public Text playButtonText;

        private Description desciption;
        private SliderStep slider;

        private float timeMoving;
        private float timePause;
        private float timeDesc;
        private bool hideDescription;

        public StartedWindowSprite(): base()
        {
        }

        /// <summary>
        /// Adds the listeners each time the object is enabled, wiring the arrow and play buttons to
        /// their handlers.
        /// </summary>
        private void OnEnable()
        {
            leftButton.onClick.AddListener(onButtonLeft);
            rightButton.onClick.AddListener(onButtonRight);
            playButton.onClick.AddListener(onButton);
        }

        public override void Init(PromoStorage storage)
        {
            this.storage = storage;
            hideDescription = false;
            timeMoving = Settings.PromoSettings.Started_TimeMoved;
            timePause = Settings.PromoSettings.Started_TimePause;
            timeDesc = Settings.PromoSettings.Started_TimeDesc;

            createCarusel();

            desciption = desc.AddComponent<Description>();
            string descText = slider.CentralBanner.GetComponent<BannerObject>().getDescription();
            desciption.Init(Settings.PromoSettings.Started_DescDistance, descText, Settings.PromoSettings.Started_DescSize);

            // Only the Russian system language gets Russian captions; every other language falls
            // back to English, and the title is the same in both.
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                mainText.text = Settings.PromoSettings.Started_DisplayGameTitle;
                upperText.text = "Попробуйте другие наши игры:";
                playButtonText.text = "Играть";
            }
            else
            {
                mainText.text = Settings.PromoSettings.Started_DisplayGameTitle;
                upperText.text = "Try our other games:";
                playButtonText.text = "Play Now";
            }
        }

        public override void Refresh()
        {
        }

        private void createCarusel()
        {
            GameObject container = new GameObject("Carusel");
            container.transform.parent = this.gameObject.transform;
            container.transform.position = Settings.PromoSettings.Started_CenterPosition;

            slider = container.AddComponent<SliderStep>();

            // Each banner gets its @1x texture and storage.ClickCallback; if the prefab fails to
            // load, that index is skipped and no carousel item is added.
            for (int i = 0; i < storage.CountBanners; i++)
            {
                GameObject add = (GameObject)Resources.Load(Utils.BannerPrefabPath, typeof(GameObject));
                if (add)
                {
                    GameObject banner = GameObject.Instantiate(add);
                    PromoItem item = storage.getBanner(i);
                    Texture2D texture = storage.getTexture(item.BannerID, Utils.IMG_MODE_1x);

                    banner.GetComponent<BannerObject>().Init(item, texture, storage.ClickCallback, Settings.PromoSettings.Started_SizeBanner, true);
                    slider.addSliderItem(banner);
                }
            }
            // Called after all items are added, with the visible count, radius and range taken
            // from settings.
            slider.Init(Settings.PromoSettings.Started_VisibleElements, Settings.PromoSettings.Started_RadiusSlider, Settings.PromoSettings.Started_DiapazonSlider);
        }

        private void onButton()
        {
            // Loading a level triggers OnLevelWasLoaded in the base class, which destroys this
            // window.
            Application.LoadLevel(Settings.PromoSettings.Started_NextRoomName);
        }

        public void onButtonLeft()
        {
            slider.startStepAnimation(DIRECTION.LEFT, timePause, timeMoving);
        }

        private void onButtonRight()
        {
            slider.startStepAnimation(DIRECTION.RIGHT, timePause, timeMoving);
        }

        private void Update()
        {
            // The hideDescription flag makes each hide or show fire once per change: states 2 and
            // 3 hide the text if it is shown, states 0 and 5 show the current central banner's
            // text if it is hidden, and other states change nothing.
            if ((slider.StateSliding == 2) && (!hideDescription))
            {
                hideDescription = true;
                desciption.hideDescription(timeDesc);
            }

            if ((slider.StateSliding == 0) && (hideDescription))
            {
                hideDescription = false;
                desciption.showDescription(timeDesc, slider.CentralBanner.GetComponent<BannerObject>().getDescription());
            }


            if ((slider.StateSliding == 3) && (!hideDescription))
            {
                hideDescription = true;
                desciption.hideDescription(timeDesc);
            }

            if ((slider.StateSliding == 5) && (hideDescription))
            {
                hideDescription = false;
                desciption.showDescription(timeDesc, slider.CentralBanner.GetComponent<BannerObject>().getDescription());
            }
        }
    }  
}
