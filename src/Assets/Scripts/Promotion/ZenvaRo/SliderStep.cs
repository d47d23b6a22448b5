using UnityEngine;

namespace MIVIZA.ZenvaRo
{
    /// <summary>
    /// Карусель из спрайтов: глубина дуги уходит в z
    /// </summary>
    public class SliderStep : AbstractSlider
    {
        protected override void placeItem(GameObject item, float angle)
        {
            item.transform.localPosition = new Vector3(radius * Mathf.Sin(angle), 0, radius * (1 - Mathf.Cos(angle)));
        }
    }
}
