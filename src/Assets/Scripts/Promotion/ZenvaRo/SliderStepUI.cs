using UnityEngine;

namespace MIVIZA.ZenvaRo
{
    /// <summary>
    /// Карусель из UI: у интерфейса нет глубины, дальние баннеры уменьшаются
    /// </summary>
    public class SliderStepUI : AbstractSlider
    {
        protected override void placeItem(GameObject item, float angle)
        {
            float scale = Mathf.Cos(angle);
            item.transform.localPosition = new Vector3(radius * Mathf.Sin(angle), 0, 0);
            item.transform.localScale = new Vector3(scale, scale, 1);
        }
    }
}
