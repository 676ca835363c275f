// Stand-in for Unity's UI (Text, Image, Button, RectTransform, UnityEvent) and for the IMGUI
// layout calls (GUILayout) that the Facebook test menu draws with. Nothing is rendered: what is
// drawn is kept in Host.gui, and the host types into text fields and presses buttons. Not Unity.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(l => l());
    }
}

namespace UnityEngine
{
    public class RectTransform : Component { public Vector2 sizeDelta; }

    public static class GUILayout
    {
        public static void Space(float pixels) { }
        public static void Label(string text) => Host.gui.Add(text);

        public static string TextField(string text)
        {
            text = Host.typed ?? text;
            Host.gui.Add("[" + text + "]");
            return text;
        }

        public static bool Button(string text)
        {
            Host.gui.Add("<" + text + ">");
            return Host.pressedButton == text;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { public float fillAmount = 1; }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public bool interactable = true;
    }
}
