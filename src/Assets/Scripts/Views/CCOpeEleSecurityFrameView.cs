using Assets.Scripts.Comm;
using UnityEngine;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms security frame creation; sends a request when the mouse is released inside a frame.
    /// </summary>
    public class CCOpeEleSecurityFrameView : CCOpeEleView
    {
        /// <summary>
        /// Bars of the security frame, as the scene sets it.
        /// </summary>
        public int Count;

        protected override BaseParameter CellParameter(int ownID, Frame frame, Vector3 worldPos)
        {
            SecurityParameter parameter = new SecurityParameter();
            parameter.type = type;
            parameter.OwnID = ownID;
            parameter.OwnFrame = frame;
            parameter.MousePos = Input.mousePosition;
            parameter.WorldPos = worldPos;
            parameter.Count = Count;
            return parameter;
        }
    }
}
