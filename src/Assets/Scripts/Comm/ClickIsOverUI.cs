using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// Tells whether a screen point (a touch) lies over a UI element.
    /// </summary>
    public class ClickIsOverUI
    {
        public static ClickIsOverUI Instance = new ClickIsOverUI();

        public bool IsPointerOverUIObject(Vector2 screenPosition)
        {
            if (EventSystem.current == null)
            {
                return false;
            }
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            eventData.position = screenPosition;
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventData, results);
            return results.Count > 0;
        }
    }
}
