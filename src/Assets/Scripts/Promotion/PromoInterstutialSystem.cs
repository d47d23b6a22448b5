/*
 * Shows one promo banner sized to the whole camera view, with a close button on top. Init loads
 * the banner and close prefabs and must run before showIntersturialBanner. Clicking the banner
 * destroys it and reports its id to storage, while the close button only destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MIVIZA.Common;

namespace MIVIZA.Promo
{
    public class PromoInterstutialSystem : PromoSystem
    {
        private GameObject bannerPrefab;
        private GameObject close;
        private GameObject interstutialBanner;

        public PromoInterstutialSystem()
        {
        }

        public override void Init(UnityAction<bool> callback)
        {
            bannerPrefab = Resources.Load<GameObject>(Utils.BannerPrefabPath);
            close = Resources.Load<GameObject>("MIVIZA/CloseUI");
            callback.Invoke(true);
        }

        public void showIntersturialBanner(int curID)
        {
            // -1 means no banner was chosen; any other value must be a valid index into
            // storage.BannerList.
            if (curID == -1) return;

            PromoItem item = storage.BannerList[curID];
            Texture2D tex = storage.getTexture(item.BannerID, Utils.IMG_MODE_2x);

            interstutialBanner = GameObject.Instantiate(bannerPrefab) as GameObject;

            // Orthographic size is half the view height, so this covers the full visible area in
            // world units, e.g. size 5 and aspect 1.6 give 16 x 10.
            Vector2 size = new Vector2(2 * Camera.main.orthographicSize * Camera.main.aspect, 2 * Camera.main.orthographicSize);
            interstutialBanner.GetComponent<BannerObject>().Init(item, tex, onClick, size, false);
            interstutialBanner.GetComponent<BannerObject>().ActiveButton = true;
            // Set before SetParent, which keeps world position by default, so
            // Interstutial_Position acts as a world position.
            interstutialBanner.transform.localPosition = MIVIZA.Promo.Settings.PromoSettings.Interstutial_Position;
            interstutialBanner.transform.SetParent(this.gameObject.transform);

            GameObject addClose = GameObject.Instantiate(close) as GameObject;
            // Applied after parenting, so it is relative to the banner: a 1024 x 768 size puts the
            // button at (462, 334, -1).
            Vector3 addPos = new Vector3(size.x / 2 - 50, size.y / 2 - 50, -1);

            addClose.transform.SetParent(interstutialBanner.transform);
            addClose.transform.localPosition = addPos;
            addClose.GetComponent<Button>().onClick.AddListener(onClose);
        }

        public void onClick(string bannerID)
        {
            GameObject.Destroy(interstutialBanner);
            interstutialBanner = null;
            storage.destroyClickCallback(bannerID);
        }

        public void onClose()
        {
            GameObject.Destroy(interstutialBanner);
            interstutialBanner = null;
        }
    }
}
