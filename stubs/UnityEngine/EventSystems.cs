// Stand-in for the Unity engine: the event system's input modules and immediate-mode GUI labels (kept minimal until the "pictures-ui:" issue).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public int pointerId;
        public Vector2 position, delta, pressPosition;
        public bool eligibleForClick;
        public GameObject pointerPress, pointerDrag;
    }

    public class BaseInputModule : MonoBehaviour
    {
        protected virtual void Awake() { }
        public bool IsPointerOverGameObject(int pointerId) => false;
        protected virtual void ProcessMove(PointerEventData pointerEvent) { }
        protected virtual void ProcessDrag(PointerEventData pointerEvent) { }
        internal static void ProcessAll() { }
    }

    public class PointerInputModule : BaseInputModule { }
    public class StandaloneInputModule : PointerInputModule { }
    public class TouchInputModule : PointerInputModule { }
}

namespace UnityEngine
{
    public enum TextAnchor { MiddleCenter }

    public class GUIStyleState { public Color textColor = Color.black; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin { public GUIStyle label = new GUIStyle(); }

    public static class GUI
    {
        internal static readonly List<string> labels = new List<string>();
        public static IReadOnlyList<string> Labels => labels;
        public static Color color = Color.white;
        public static GUISkin skin = new GUISkin();
        public static void Label(Rect position, string text) => labels.Add(text);
    }
}
