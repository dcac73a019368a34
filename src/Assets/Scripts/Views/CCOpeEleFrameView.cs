using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms frame creation: a frame of the tool's size where the mouse is released outside
    /// the frames, or against a join bar or corner bar released on whose outer side is free; a join bar or corner
    /// bar on the side of the frame nearest to a release inside it.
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
            // A release inside any frame's outline (its double click too) draws nothing over it: an arch or TF frame's
            // too, which is no Frame, and an arc or roof top's, which rises above P1..P2.
            if (type == CommandType.Create_Frame
                && !VirtualCCHelper.ReleationMap.Values.Any(part => (part is Frame || part is FrameA || part is FrameTF)
                    && Frame.InOutline(part, Input.mousePosition, part is Frame ? ((Frame)part).TopRiseM : 0)))
            {
                Vector3 pt = CCOpeEleView.PlanePoint(VirtualCCHelper.RootGroupObject.transform.position.z) * 1000f;
                int dependOnID;
                Vector2 p1MM = AgainstBar(new Vector2(pt.x, pt.y), out dependOnID);
                // A join bar or corner bar whose outer side holds a frame (an arch or TF frame too) takes no second one.
                if (dependOnID >= 0 && VirtualCCHelper.ReleationMap.Values.Any(part => part.DependOnID == dependOnID))
                    return;
                ClickSignal.Dispatch(new FrameParameter(p1MM, WidthMM, HeightMM, dependOnID < 0 ? FrameJoinType.Null : JoinType,
                    FrameJoinPos.Null, FrameType, DoorWindowType.Null, -1, dependOnID));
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

        /// <summary>
        /// A release on a join bar or corner bar, or within the bars' attraction range beyond its outer side, puts
        /// the frame against that side: dependOnID is the bar's id (-1 for none), the answer the frame's lower left.
        /// </summary>
        private Vector2 AgainstBar(Vector2 ptMM, out int dependOnID)
        {
            dependOnID = -1;
            float half = VirtualCCHelper.JoinBarWidthMM * 0.5f;
            foreach (KeyValuePair<int, CCBase> kvp in VirtualCCHelper.ReleationMap)
            {
                CCBase bar = kvp.Value;
                if (!(bar is JoinBar || bar is CornerBarGroup))
                    continue;
                Vector2 lo = Vector2.Min(bar.P1MM, bar.P2MM);
                Vector2 hi = Vector2.Max(bar.P1MM, bar.P2MM);
                // The axis across the bar (0 x, 1 y); its outer side is away from its frame.
                int a = hi.x - lo.x < hi.y - lo.y ? 0 : 1;
                float outward = Mathf.Sign(lo[a] - bar.OwnFrame.CenterPtMM[a]);
                float across = (ptMM[a] - lo[a]) * outward;
                if (ptMM[1 - a] < lo[1 - a] || ptMM[1 - a] > hi[1 - a] || across < -half
                    || across > half + VirtualCCHelper.ParaConfig.BarAdsorptiveValue * 1000f)
                    continue;
                dependOnID = kvp.Key;
                Vector2 p1MM = lo;
                p1MM[a] = lo[a] + outward * half - (outward < 0 ? (a == 0 ? WidthMM : HeightMM) : 0);
                return p1MM;
            }
            return ptMM;
        }
    }
}
