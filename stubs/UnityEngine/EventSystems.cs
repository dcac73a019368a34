// Stand-in for UnityEngine.EventSystems: no UI raycasting, so the pointer is never over a UI object.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem _current;

        /// <summary>The scene's event system (null when there is none).</summary>
        public static EventSystem current
        {
            get
            {
                if (_current == null)
                {
                    _current = FindObjectOfType<EventSystem>();
                }
                return _current;
            }
            set { _current = value; }
        }

        public bool IsPointerOverGameObject()
        {
            return false;
        }

        /// <summary>
        /// The list gets no results here, whereas Unity fills it with the UI objects hit under the
        /// pointer.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public float distance;
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}
