using Assets.Scripts.Comm;
using UnityEngine;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms glass sash creation; sends a request when the mouse is released inside a frame.
    /// </summary>
    public class CCOpeEleGlassSashView : CCOpeEleView
    {
        protected override BaseParameter CellParameter(int ownID, Frame frame, Vector3 worldPos)
        {
            return new SashParameter(type, ownID, frame, Input.mousePosition, worldPos);
        }
    }
}
