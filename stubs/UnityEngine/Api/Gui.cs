// Stand-in for UnityEngine immediate-mode GUI (Unity engine): GUI/GUILayout draw nothing; a Button answers true once for each label a host or test puts in GUI.PressedButtons.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUISkin : ScriptableObject { }

    public class GUILayoutOption
    {
        internal readonly string kind; internal readonly float value;
        internal GUILayoutOption(string kind, float value) { this.kind = kind; this.value = value; }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        // Labels of buttons to press: the next Button (or SelectionGrid entry) with that label answers true, once.
        public static readonly HashSet<string> PressedButtons = new HashSet<string>();
        internal static bool Press(string label) => label != null && PressedButtons.Remove(label);

        public static GUISkin skin { get; set; }
        public static bool Button(Rect position, string text) => Press(text);
        public static string TextArea(Rect position, string text) => text;
        public static void Box(Rect position, string text) { }
        /// <summary>
        /// Here the window function runs at once inside this call and the rect comes back
        /// unchanged, so DragWindow never moves anything. Unity runs window functions in its own
        /// window pass and returns the rect after any drag.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { func(id); return clientRect; }
        public static void DragWindow() { }
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Press(text);
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
        {
            for (int i = 0; i < texts.Length; i++) if (GUI.Press(texts[i])) return i;
            return selected;
        }
        public static GUILayoutOption MinWidth(float w) => new GUILayoutOption("MinWidth", w);
        public static GUILayoutOption MinHeight(float h) => new GUILayoutOption("MinHeight", h);
    }

    public class GUIElement : Behaviour { }

    public class GUIText : GUIElement
    {
        public string text { get; set; } = "";
    }

    public class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
        public Rect pixelInset { get; set; }
        public bool HitTest(Vector3 screenPosition) => enabled && pixelInset.Contains(screenPosition);
    }
}
