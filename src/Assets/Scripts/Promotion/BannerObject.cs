/*
 * Shows one promo item as a scaled button and forwards its BannerID to a callback when clicked.
 * Init can be called again with a new item: the click handler is subscribed once and reads the
 * fields Init last stored.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MIVIZA.Promo
{
    /// <summary>
    /// Баннер промо: картинка игры и кнопка, по нажатию сообщает id баннера
    /// </summary>
    public class BannerObject : MonoBehaviour
    {
        public Button button;

        private PromoItem item;
        private Texture2D texture;
        private UnityAction<string> click;
        private bool useDescription;
        private bool isListening;

        public bool ActiveButton { get; set; }

        public void Init(PromoItem item, Texture2D texture, UnityAction<string> click, Vector2 size, bool useDescription)
        {
            this.item = item;
            this.texture = texture;
            this.click = click;
            this.useDescription = useDescription;
            // The size's x and y scale the button; z stays 1.
            button.transform.localScale = new Vector3(size.x, size.y, 1f);
            // The guard keeps repeated Init calls from stacking listeners, which would fire the
            // callback several times per click.
            if (!isListening)
            {
                isListening = true;
                button.onClick.AddListener(onClick);
            }
        }

        public string getDescription()
        {
            // Empty text when description use is off.
            return useDescription ? item.Description : string.Empty;
        }

        private void onClick()
        {
            // Clicks are dropped while ActiveButton is false or no callback is set.
            if (ActiveButton && click != null)
            {
                click(item.BannerID);
            }
        }
    }
}
