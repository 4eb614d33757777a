// Stand-in for the Unity engine: the UI components and the event system. Nothing is laid out or
// drawn; presses come from the host or a test through Engine.Press.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = string.Empty; }
    public class Image : Graphic { public Sprite sprite; }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float colorMultiplier;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, disabledColor = Color.white, colorMultiplier = 1f };
    }
    public class Button : Selectable { }

    public class ToggleGroup : MonoBehaviour { }
    /// <summary>Turning a toggle on turns the others of its group off.</summary>
    public class Toggle : Selectable
    {
        public ToggleGroup group;
        bool on;
        public bool isOn
        {
            get { return on; }
            set
            {
                on = value;
                if (value && group != null)
                    foreach (Toggle other in Engine.FindObjects(typeof(Toggle)).Cast<Toggle>())
                        if (other != this && other.group == group) other.on = false;
            }
        }
    }

    public class ScrollRect : MonoBehaviour { public RectTransform content; }
    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing = Vector2.zero;
    }

    public class GraphicRaycaster : MonoBehaviour
    {
        public virtual int sortOrderPriority { get { return int.MaxValue; } }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        void Awake() { current = this; }
        /// <summary>There is no layout here, so no UI element is ever under a screen point.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { }
    }

    public struct RaycastResult { public GameObject gameObject; }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
        public GameObject selectedObject;
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position;
        public GameObject lastPress;
    }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    /// <summary>Hands the pointer events of its object and of the objects below it to its entries.</summary>
    public class EventTrigger : MonoBehaviour
    {
        public class Entry
        {
            public EventTriggerType eventID;
            public Action<BaseEventData> callback;
        }
        public List<Entry> triggers = new List<Entry>();

        internal void Fire(EventTriggerType type, BaseEventData data)
        {
            foreach (Entry e in triggers.ToArray())
                if (e.eventID == type)
                {
                    try { e.callback(data); }
                    catch (Exception ex) { Debug.LogException(ex); }
                }
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
    public class ShowOptions { public Action<ShowResult> resultCallback; }

    /// <summary>
    /// The ad service is not rebuilt: there is no service here, so no ad is ever ready unless a
    /// test's own call says so, and a shown ad ends with the result that test chose.
    /// </summary>
    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static string gameId = string.Empty;
        static bool ready;
        static ShowResult result = ShowResult.Failed;

        public static void Initialize(string appId) { Debug.Log("Advertisement.Initialize: no ad service here"); }
        public static bool IsReady(string placementId) { return ready; }
        public static void Show(string placementId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null) options.resultCallback(ready ? result : ShowResult.Failed);
        }
        /// <summary>For tests only: makes an ad ready, ending with the given result.</summary>
        public static void SetReadyForTest(bool isReady, ShowResult showResult) { ready = isReady; result = showResult; }
        internal static void Reset() { ready = false; result = ShowResult.Failed; isInitialized = false; }
    }
}
