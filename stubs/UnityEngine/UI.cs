// Stand-in for Unity's UI (UnityEngine.UI: Graphic, Image, Text, InputField) and its event system
// (UnityEngine.EventSystems: pointer events, EventTrigger, EventSystem). State only: nothing is
// drawn; the host delivers pointer events (Host.PointerDown and the rest).
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    /// <summary>Receives the pointer events, so they stop here; a subclass overrides the ones it handles.</summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }
    }

    public class EventSystem : MonoBehaviour
    {
        /// <summary>The first on an active object.</summary>
        public static EventSystem current
        {
            get { return FindObjectOfType<EventSystem>(); }
        }

        /// <summary>Nothing reads the selection back, so none is kept.</summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
        }
    }
}
