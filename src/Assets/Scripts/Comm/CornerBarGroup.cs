using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 转角梁组：两个框以 CornerAngle 相接
    /// </summary>
    public class CornerBarGroup : CCBase
    {
        public List<CCBase> FrameList = new List<CCBase>();
        public float CornerAngle;
        public FrameJoinType JoinType;
        // 转角柱
        private Bar _bar;

        public CornerBarGroup()
        {
            TypeName = "CornerBarGroup";
        }

        public void ReCalHorizontalOffset()
        {
            ReCal();
        }

        /// <summary>
        /// P1M 到 P2M 的一根转角柱；3D 时 "SideCorner" 子对象（其下挂着依附的框）转过 CornerAngle 度，左侧的转 -CornerAngle
        /// </summary>
        public override void ReCal()
        {
            BarPosition position = Math.Abs(P1M.x - P2M.x) < VirtualCCHelper.FloatEpsilon ? BarPosition.Vertical : BarPosition.Horizental;
            if (_bar == null)
            {
                _bar = new Bar(position, P1M, P2M, VirtualCCHelper.JoinBarWidthM);
                _bar.OwnFrame = OwnFrame;
            }
            _bar.UpdateBar(P1M, P2M);
            if (AttachObject != null && _bar.AttachObject == null)
            {
                _bar.AttachObject = DesignCanvas.CreatePartObject("CornerBar", AttachObject, AttachObject, "CornerBarGroup");
            }
            _bar.ReCal();
            LineVertices = _bar.Vertices;
            if (AttachObject == null) return;
            Transform side = DesignCanvas.Child<Transform>(AttachObject, "SideCorner");
            side.localPosition = CenterPtM3;
            Frame frame = OwnFrame as Frame;
            float angle = frame != null && frame.CornerBarLeftList.Contains(this) ? -CornerAngle : CornerAngle;
            side.localRotation = Quaternion.Euler(0, VirtualCCHelper.MCCShowMode == ShowMode.ThreeDMode ? angle : 0, 0);
        }
    }
}
