using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms frame creation: a frame of the tool's size where the mouse is released outside
    /// the frames; a join bar or corner bar on the side of the frame nearest to a release inside it.
    /// </summary>
    public class CCOpeEleFrameView : View
    {
        public CommandType type;
        public float WidthMM = 1500f;
        public float HeightMM = 1500f;
        public FrameType FrameType = FrameType.Normal;
        public FrameJoinType JoinType = FrameJoinType.SeparationWithJoin;
        public float CornerAngle = 90f;
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        // The frame tool clicked last: the shape tools share Create_Frame, so only the clicked one draws.
        private static CCOpeEleFrameView armed;

        internal void Init()
        {
            armed = null;
            Button button = GetComponent<Button>();
            if (button != null)
                button.onClick.AddListener(() => { VirtualCCHelper.CmdType = type; armed = this; });
        }

        public void LateUpdate()
        {
            if (type != VirtualCCHelper.CmdType || !Input.GetMouseButtonUp(0) || CCOpeEleView.OverUI()
                || (armed == null ? FrameType != FrameType.Normal : armed != this))
                return;
            int ownID;
            Frame frame;
            Vector3 worldPos;
            bool inFrame = CCOpeEleView.FrameClicked(type, out ownID, out frame, out worldPos);
            if (type == CommandType.Create_Frame && !inFrame)
            {
                Vector3 pt = CCOpeEleView.PlanePoint(VirtualCCHelper.RootGroupObject.transform.position.z) * 1000f;
                ClickSignal.Dispatch(new FrameParameter(new Vector2(pt.x, pt.y), WidthMM, HeightMM, FrameJoinType.Null,
                    FrameJoinPos.Null, FrameType, DoorWindowType.Null));
            }
            else if (inFrame && (type == CommandType.Create_JoinBar || type == CommandType.Create_CornerBar))
            {
                Vector2 p1 = frame.P1MM;
                Vector2 p2 = frame.P2MM;
                Vector2 ptMM = new Vector2(worldPos.x, worldPos.y) * 1000f;
                float toLeft = ptMM.x - p1.x;
                float toRight = p2.x - ptMM.x;
                float toUp = p2.y - ptMM.y;
                JoinBarPosition side = JoinBarPosition.Up;
                Vector2 a = new Vector2(p1.x, p2.y);
                Vector2 b = p2;
                if (toLeft < toRight && toLeft < toUp)
                {
                    side = JoinBarPosition.Left;
                    b = a;
                    a = p1;
                }
                else if (toRight <= toLeft && toRight < toUp)
                {
                    side = JoinBarPosition.Right;
                    a = new Vector2(p2.x, p1.y);
                }
                if (type == CommandType.Create_JoinBar)
                    ClickSignal.Dispatch(new JoinBarParameter(a, b, side, ownID, JoinType));
                else
                    ClickSignal.Dispatch(new CornerBarParameter(a, b, (CornerBarPosition)side, FrameJoinPos.Null, ownID, JoinType, CornerAngle));
            }
        }
    }
}
