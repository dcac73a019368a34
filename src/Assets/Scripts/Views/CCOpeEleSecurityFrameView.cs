using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms security frame creation; sends a request when the mouse is released inside a frame.
    /// </summary>
    public class CCOpeEleSecurityFrameView : View
    {
        public CommandType type;
        /// <summary>
        /// Bars of the security frame, as the scene sets it.
        /// </summary>
        public int Count;
        public Signal<SecurityParameter> ClickSignal = new Signal<SecurityParameter>();

        internal void Init()
        {
            Button button = GetComponent<Button>();
            if (button != null)
                button.onClick.AddListener(() => VirtualCCHelper.CmdType = type);
        }

        public void LateUpdate()
        {
            int ownID;
            Frame frame;
            Vector3 worldPos;
            if (CCOpeEleView.FrameClicked(type, out ownID, out frame, out worldPos))
            {
                SecurityParameter parameter = new SecurityParameter();
                parameter.type = type;
                parameter.OwnID = ownID;
                parameter.OwnFrame = frame;
                parameter.MousePos = Input.mousePosition;
                parameter.WorldPos = worldPos;
                parameter.Count = Count;
                ClickSignal.Dispatch(parameter);
            }
        }
    }
}
