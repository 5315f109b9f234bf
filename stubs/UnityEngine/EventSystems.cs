// Stand-in for the Unity engine: the event system's input modules and immediate-mode GUI labels.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public int pointerId;
        public Vector2 position, delta, pressPosition;
        public bool eligibleForClick;
        public GameObject pointerPress, pointerDrag;
        internal bool dragging;
    }

    public class BaseInputModule : MonoBehaviour
    {
        readonly Dictionary<int, PointerEventData> pointers = new Dictionary<int, PointerEventData>();
        int processedFrame = -2;

        protected virtual void Awake() { }

        // Whether this module can take the input this frame.
        internal virtual bool CanProcess => true;

        public bool IsPointerOverGameObject(int pointerId) =>
            pointers.TryGetValue(pointerId, out PointerEventData pointer) && UIUnder(pointer.position) != null;

        protected virtual void ProcessMove(PointerEventData pointerEvent) { }

        // More than 10 pixels from the press with something to drag, the drag begins: a press on another object is no click.
        protected virtual void ProcessDrag(PointerEventData pointerEvent)
        {
            if (pointerEvent.dragging || pointerEvent.pointerDrag == null || (pointerEvent.position - pointerEvent.pressPosition).magnitude <= 10) return;
            pointerEvent.dragging = true;
            if (pointerEvent.pointerPress != pointerEvent.pointerDrag)
            {
                pointerEvent.pointerPress = null;
                pointerEvent.eligibleForClick = false;
            }
        }

        // Each object carrying input modules: the first enabled one, in the order added, that can takes the input.
        internal static void ProcessAll()
        {
            foreach (GameObject go in Host.objects.Where(g => g.activeInHierarchy).ToList())
                go.GetComponents<BaseInputModule>().FirstOrDefault(m => m.enabled && m.CanProcess)?.Process();
        }

        // The touches when there are any, one pointer per finger; else the mouse, id -1.
        void Process()
        {
            // A module taking over from another starts its pointers afresh.
            if (processedFrame != Host.frameCount - 1) pointers.Clear();
            processedFrame = Host.frameCount;
            if (Input.touchCount == 0)
                Pointer(-1, Input.mousePosition, Input.GetMouseButtonDown(0), Input.GetMouseButtonUp(0));
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                Pointer(touch.fingerId, touch.position, touch.phase == TouchPhase.Began, touch.phase == TouchPhase.Ended);
            }
        }

        void Pointer(int id, Vector2 position, bool pressed, bool released)
        {
            if (!pointers.TryGetValue(id, out PointerEventData pointer) || id >= 0 && pressed)
                pointers[id] = pointer = new PointerEventData { pointerId = id, position = position };
            pointer.delta = position - pointer.position;
            pointer.position = position;
            if (pressed)
            {
                GameObject under = UIUnder(position);
                pointer.pressPosition = position;
                pointer.eligibleForClick = true;
                pointer.dragging = false;
                pointer.pointerPress = under?.GetComponentInParent<Button>()?.gameObject;
                pointer.pointerDrag = under?.GetComponentInParent<ScrollRect>()?.gameObject;
            }
            if (released)
            {
                if (pointer.eligibleForClick && pointer.pointerPress != null
                    && UIUnder(position)?.GetComponentInParent<Button>()?.gameObject == pointer.pointerPress
                    && pointer.pointerPress.GetComponent<Button>() is Button button && button.enabled)
                    button.onClick.Invoke();
                pointer.eligibleForClick = false;
                pointer.pointerPress = pointer.pointerDrag = null;
            }
            // The mouse every frame; a touch while its finger is down.
            if (id < 0 || !released)
            {
                ProcessMove(pointer);
                ProcessDrag(pointer);
            }
        }

        // The UI object under a point: active, with an Image, its rectangle holding the point; the one created or parented last on top.
        static GameObject UIUnder(Vector2 point) => Host.objects
            .Where(g => g.activeInHierarchy && g.GetComponent<Image>() != null && g.transform is RectTransform rect && rect.screenRect.Contains(point))
            .OrderByDescending(g => g.order).FirstOrDefault();
    }

    public class PointerInputModule : BaseInputModule { }
    public class StandaloneInputModule : PointerInputModule { }

    // Takes the input only while touches are down.
    public class TouchInputModule : PointerInputModule
    {
        internal override bool CanProcess => Input.touchCount > 0;
    }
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
        internal static readonly List<(string text, Color color)> labels = new List<(string, Color)>();
        public static IReadOnlyList<(string text, Color color)> Labels => labels;
        public static Color color = Color.white;
        public static GUISkin skin = new GUISkin();

        // The label of this frame, its text colour tinted by GUI.color.
        public static void Label(Rect position, string text)
        {
            Color c = color, t = skin.label.normal.textColor;
            labels.Add((text, new Color(c.r * t.r, c.g * t.g, c.b * t.b, c.a * t.a)));
        }
    }
}
