// Stand-in for the Unity engine (not Unity's code): uGUI components, events and the immediate-mode
// GUI. Each OnGUI pass records what it draws, so the host can read the screen and click a button.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.white;
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
    }

    public class GUISkin : Object
    {
        public Font font { get; set; }
    }

    public sealed class GUILayoutOption
    {
        internal float value;
    }

    public static class GUI
    {
        internal static List<string> drawn = new List<string>();
        internal static string click;
        public static Color backgroundColor { get; set; } = Color.white;
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float w) => new GUILayoutOption { value = w };
        public static GUILayoutOption Height(float h) => new GUILayoutOption { value = h };
        // The layout groups open in this OnGUI pass.
        internal static int groups;
        /// <summary>
        /// Unity's layout groups position the controls inside them. These only count open groups
        /// and ignore the rect and the options.
        /// </summary>
        public static void BeginArea(Rect r) => groups++;
        public static void EndArea() => groups--;
        public static void BeginVertical(params GUILayoutOption[] o) => groups++;
        public static void EndVertical() => groups--;
        public static void BeginHorizontal(params GUILayoutOption[] o) => groups++;
        public static void EndHorizontal() => groups--;
        public static void Label(string text, params GUILayoutOption[] o) => GUI.drawn.Add(text);
        // A styled item is recorded with its text colour.
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) => GUI.drawn.Add(text + " " + style.normal.textColor);
        /// <summary>True once for the button the host clicked, in the pass after the click.</summary>
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] o)
        {
            // Unity's button is true on a mouse click. This stub draws nothing and is true only
            // when GUI.click equals the label, which it then clears.
            GUI.drawn.Add("[" + text + "] " + style.normal.textColor);
            if (GUI.click != text) return false;
            GUI.click = null;
            return true;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        protected List<UnityAction> calls = new List<UnityAction>();
        public void RemoveAllListeners() => calls.Clear();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var call in calls.ToList()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }

    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }

    public class EventSystem : Behaviour
    {
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected)
        {
            // Unity also sends deselect to the previous object and does nothing when the object is
            // already selected. This stub just stores the object and sends select.
            currentSelectedGameObject = selected;
            ExecuteEvents.Execute<ISelectHandler>(selected, new BaseEventData(), (h, d) => h.OnSelect(d));
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);
        /// <summary>Calls the function on each component of the object that implements T.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData data, EventFunction<T> function) where T : IEventSystemHandler
        {
            if (target == null) return false;
            var handlers = target.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
            foreach (T h in handlers) function(h, data);
            return handlers.Count > 0;
        }
    }
}
