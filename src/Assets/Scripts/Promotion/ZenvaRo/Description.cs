/*
 * Slides a text label down and back: Init takes the object's current world position as its shown
 * place and adds a TranslateSprite and a Text. hideDescription then moves it distance units
 * straight down, and showDescription sets the new text and moves it back. Init has to run first,
 * since the other two use the components it adds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MIVIZA.ZenvaRo
{
    /// <summary>
    /// Описание центрального баннера: уезжает на distance при прокрутке и возвращается с новым текстом
    /// </summary>
    public class Description : MonoBehaviour
    {
        private Text label;
        private TranslateSprite translate;
        private Vector3 showPosition;
        private float distance;

        public void Init(float distance, string text, int size)
        {
            this.distance = distance;
            // The shown place is fixed here, so moving the object after Init does not change where
            // showDescription returns it.
            showPosition = transform.position;
            translate = gameObject.AddComponent<TranslateSprite>();
            label = gameObject.AddComponent<Text>();
            label.fontSize = size;
            label.text = text;
        }

        public void hideDescription(float time)
        {
            translate.setAnimation(time, showPosition - Vector3.up * distance);
        }

        public void showDescription(float time, string text)
        {
            label.text = text;
            translate.setAnimation(time, showPosition);
        }
    }
}
