/*
 * Stand-ins for Unity's UI (Graphic, Image, Text, Button), its events (UnityEvent, UnityAction)
 * and its event system (EventSystem.RaycastAll over the active graphics' boxes, EventTrigger and
 * the event data types), with the members the game scripts and the host use.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize;
        public int resizeTextMaxSize;
        public TextAnchor alignment;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();

        /// <summary>Host: a tap on the button; it reaches the listeners only while active and enabled.</summary>
        public bool Tap()
        {
            if (!enabled || !gameObject.activeInHierarchy) return false;
            onClick.Invoke();
            return true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        void Awake() { current = this; }

        /// <summary>The active graphics that take raycasts and whose box holds the pointer.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.AddRange(Engine.AllActive().SelectMany(go => go.GetComponents().OfType<UI.Graphic>())
                .Where(g => g.enabled && g.raycastTarget && g.rectTransform.Contains(eventData.position))
                .Select(g => new RaycastResult { gameObject = g.gameObject }));
        }
    }

    public class EventTrigger : MonoBehaviour { }
}
