// Stand-in for UnityEngine.UI (Unity UI): Text, Button, Scrollbar keep their state; a test presses a Button with onClick.Invoke().
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        float v;
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public float size { get; set; }
        public int numberOfSteps { get; set; }
        /// <summary>
        /// This fires onValueChanged even when the value is unchanged and ignores numberOfSteps.
        /// Unity's Scrollbar fires only on a change and snaps its value to the steps.
        /// </summary>
        public float value { get => v; set { v = Mathf.Clamp01(value); onValueChanged.Invoke(v); } }
    }
}
