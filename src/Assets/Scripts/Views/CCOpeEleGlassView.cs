using Assets.Scripts.Comm;
using UnityEngine;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms glass creation; sends a request when the mouse is released inside a frame.
    /// </summary>
    public class CCOpeEleGlassView : CCOpeEleView
    {
        protected override BaseParameter CellParameter(int ownID, Frame frame, Vector3 worldPos)
        {
            return new GlassParameter(type, ownID, frame, Input.mousePosition, worldPos);
        }
    }
}
