// Stand-in for Canvas, CanvasGroup, GraphicRaycaster and the layout components: they hold what is set; no layout, no UI raycast.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour
    {
        /// <summary>Finds no UI under the pointer (nothing is laid out on a screen).</summary>
        public virtual void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
        }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
    }
}
