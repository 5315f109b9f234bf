// Stand-in for the Unity engine: UI components and events.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Slider : Behaviour
    {
        float current;
        /// <summary>
        /// This stub clamps to a fixed 0 to 1 and raises no event. Unity's Slider clamps to
        /// minValue–maxValue and raises onValueChanged.
        /// </summary>
        public float value { get => current; set => current = Mathf.Clamp01(value); }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : Behaviour { }
}
