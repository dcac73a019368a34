using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms screen sash creation; sends a request when the mouse is released inside a frame.
    /// </summary>
    public class CCOpeEleScreenSashView : View
    {
        public CommandType type;
        public Signal<SashParameter> ClickSignal = new Signal<SashParameter>();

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
                ClickSignal.Dispatch(new SashParameter(type, ownID, frame, Input.mousePosition, worldPos));
        }
    }
}
