/*
 * Models an opening leaf placed in a frame cell, either fitted to the cell itself or positioned by
 * a parent element through Place. ReCal lays out the leaf's own bar frame in local coordinates and
 * computes the glass opening. When a scene object exists, it also builds the body: a hinge pivot
 * holding the bars, the glass quad and a V-shaped opening line. The static helpers are shared with
 * parent elements that build several leaves.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 扇：格子里按开启方式旋转的一圈扇框
    /// _frame 的坐标以扇的左下角为原点，扇框梁宽为所属框的 LeafWidthM
    /// </summary>
    public class Leaf : CCBase
    {
        public LeafOpenWay LeafOpenWay;
        /// <summary>
        /// Opening angle in degrees, applied only in 3D mode.
        /// </summary>
        public int Angle;
        public BarJoinType BarJoinType = BarJoinType.Straight45;
        /// <summary>
        /// Reused between recalculations; LayoutFrame creates it on first use.
        /// </summary>
        public Frame _frame;
        // 参考点（相对所属框左下角），决定所在格子；双扇、折叠扇、推拉扇里的扇由上级给出位置
        public Vector2 CellPtM;

        public Leaf()
        {
            TypeName = "Leaf";
            // The default opening way comes from the shared configuration.
            LeafOpenWay = VirtualCCHelper.ParaConfig.LeafDefaultOpenWay;
        }

        /// <summary>
        /// 玻璃开口（相对中心点）：左下、左上、右下、右上
        /// </summary>
        public Vector3[] Vertices
        {
            get { return LineVertices; }
        }

        public Vector3 PosOffset3M
        {
            get { return CenterPtM3; }
        }

        protected virtual string FillMaterial
        {
            get { return "Materials/Glass"; }
        }

        public override void ReCal()
        {
            // A leaf without a parent element fits itself to its cell. Otherwise it keeps the
            // bounds set by Place.
            if (OwnElement == null)
            {
                DesignCanvas.FitCell(this, CellPtM);
            }
            float w = LeafWidth(this);
            // Laid out from the origin to the leaf's size, so its coordinates are local to the
            // leaf's lower-left corner.
            _frame = LayoutFrame(_frame, Vector2.zero, P2M - P1M, w, BarJoinType);
            // The opening is the leaf shrunk by the bar width on every side. A 0.8 by 1.2 leaf
            // with 0.07 bars gives a half-size of 0.33 by 0.53.
            LineVertices = Quad((P2M - P1M) * 0.5f - new Vector2(w, w));
            if (AttachObject == null) return;
            AttachObject.transform.localPosition = CenterPtM3;
            // When a parent object exists, bars and glass report to it, so a click selects the
            // parent.
            GameObject owner = OwnElement != null && OwnElement.AttachObject != null ? OwnElement.AttachObject : AttachObject;
            // The origin is minus half the size, which places the frame's lower-left corner
            // relative to the leaf centre.
            BuildBody(AttachObject, "LeafBody", owner, (P1M - P2M) * 0.5f, _frame, LeafOpenWay, Angle, FillMaterial);
        }

        /// <summary>
        /// 上级（双扇、折叠扇、推拉扇）给出位置和开启方式后重算
        /// </summary>
        public void Place(Vector2 p1M, Vector2 p2M, LeafOpenWay openWay, int angle, BarJoinType joinType)
        {
            P1M = p1M;
            P2M = p2M;
            LeafOpenWay = openWay;
            Angle = angle;
            BarJoinType = joinType;
            // ReCal reads OwnElement, so a leaf added through AddChild skips cell fitting and
            // keeps these bounds.
            ReCal();
        }

        /// <summary>
        /// 上级里的一个扇：同属一个框，GameObject 挂在上级下面，选中时代表上级
        /// </summary>
        public static T AddChild<T>(T leaf, CCBase parent, string name) where T : Leaf
        {
            leaf.OwnFrame = parent.OwnFrame;
            leaf.OwnElement = parent;
            if (parent.AttachObject != null)
            {
                // Without a parent object no scene object is made, and ReCal stops after the
                // geometry.
                leaf.AttachObject = DesignCanvas.CreatePartObject(name, parent.AttachObject, parent.AttachObject, leaf.TypeName);
            }
            return leaf;
        }

        public void DestroyObject()
        {
            if (AttachObject == null) return;
            // Detaching first removes the object from its parent's children at once, because
            // Destroy only takes effect at the end of the frame.
            AttachObject.transform.SetParent(null);
            UnityEngine.Object.Destroy(AttachObject);
            AttachObject = null;
        }

        public static float LeafWidth(CCBase part)
        {
            Frame frame = part.OwnFrame as Frame;
            // Falls back to 0.07 m when the owner is not a Frame.
            return frame != null ? frame.LeafWidthM : 0.07f;
        }

        /// <summary>
        /// 扇框：p1M 到 p2M 的一圈梁，梁宽 widthM
        /// </summary>
        public static Frame LayoutFrame(Frame frame, Vector2 p1M, Vector2 p2M, float widthM, BarJoinType joinType)
        {
            if (frame == null)
            {
                // A frame is created only on first use; later calls reshape the same instance.
                frame = new Frame(p1M, p2M.x - p1M.x, p2M.y - p1M.y);
            }
            frame.P1M = p1M;
            frame.P2M = p2M;
            frame.FrameWidthM = widthM;
            frame.LeafWidthM = widthM;
            frame.FrameBarJoinType = joinType;
            frame.ReCal();
            return frame;
        }

        public static Vector3[] Quad(Vector2 h)
        {
            // Vertex order is bottom-left, top-left, bottom-right, top-right, which the triangle
            // indices in BuildBody rely on.
            return new Vector3[]
            {
                new Vector3(-h.x, -h.y, 0), new Vector3(-h.x, h.y, 0),
                new Vector3(h.x, -h.y, 0), new Vector3(h.x, h.y, 0)
            };
        }

        /// <summary>
        /// 铰链所在的一侧
        /// </summary>
        public static Vector2 HingeSide(LeafOpenWay openWay)
        {
            switch (openWay)
            {
                case LeafOpenWay.InwardRight:
                case LeafOpenWay.OutwardRight:
                case LeafOpenWay.InwardRightDown:
                case LeafOpenWay.OutwardRightUp:
                case LeafOpenWay.OutwardRightDown:
                    return Vector2.right;
                case LeafOpenWay.InwardDown:
                case LeafOpenWay.OutwardDown:
                    return Vector2.down;
                case LeafOpenWay.InwardUp:
                case LeafOpenWay.OutwardUp:
                    return Vector2.up;
                // Left-hinged ways, and any way not listed above, hinge on the left.
                default:
                    return Vector2.left;
            }
        }

        /// <summary>
        /// 扇体：铰链处的转轴（3D 时按开启方式转过 angle 度），下挂扇框梁、玻璃和开启线（尖端指向铰链）。
        /// origin 为扇框坐标原点在 parent 中的位置；material 为空时不做玻璃。
        /// </summary>
        public static GameObject BuildBody(GameObject parent, string name, GameObject owner, Vector2 origin, Frame frame,
            LeafOpenWay openWay, int angle, string material)
        {
            Vector2 side = HingeSide(openWay);
            // The hinge is the midpoint of the hinge side. For a 0.8 by 1.2 frame with origin
            // (-0.4, -0.6) and a right hinge, it lands at (0.4, 0).
            Vector2 hinge = origin + frame.CenterPtM + Vector2.Scale(side, (frame.P2M - frame.P1M) * 0.5f);
            GameObject body = DesignCanvas.Child<Transform>(parent, name).gameObject;
            body.transform.localPosition = hinge;
            // The body rotates about the hinge by angle only in 3D mode; otherwise it stays flat.
            VirtualCCHelper.SetLeafRotation(body, openWay, VirtualCCHelper.MCCShowMode == ShowMode.ThreeDMode ? angle : 0);
            foreach (Bar bar in frame.FrameBarList)
            {
                // Bar objects are created once and then moved. Their positions are taken relative
                // to the hinge so rotation pivots there.
                if (bar.AttachObject == null)
                {
                    bar.AttachObject = DesignCanvas.CreatePartObject("LeafBar", body, owner, "Bar");
                }
                bar.ReCal();
                bar.AttachObject.transform.localPosition = origin + bar.CenterPtM - hinge;
            }
            // c and h are the centre and half-size of the frame's inner opening, with c relative
            // to the hinge.
            Vector2 c = origin + (frame.InnerP1M + frame.InnerP2M) * 0.5f - hinge;
            Vector2 h = (frame.InnerP2M - frame.InnerP1M) * 0.5f;
            if (material != null)
            {
                // An existing glass child is reused rather than duplicated.
                Transform found = body.transform.Find("LeafGlass");
                GameObject glass = found != null ? found.gameObject : DesignCanvas.CreatePartObject("LeafGlass", body, owner, "Glass");
                glass.transform.localPosition = c;
                Vector3[] v = Quad(h);
                Vector3[] normals = { Vector3.back, Vector3.back, Vector3.back, Vector3.back };
                Vector2[] uvs = { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 0), new Vector2(1, 1) };
                // The two triangles are bottom-left, top-left, bottom-right and then top-right,
                // bottom-right, top-left.
                DesignCanvas.ApplyMesh(glass, v, new int[] { 0, 1, 2, 3, 2, 1 }, normals, uvs, material);
                SelfManager selfManager = glass.GetComponent<SelfManager>();
                selfManager.Vertices4World = v;
                selfManager.ptNumber = v.Length;
            }
            // far is a corner on the side opposite the hinge, and far2 is the other corner on that
            // side. With a right hinge they are top-left and bottom-left. The line's middle point
            // is the hinge side's midpoint, so the V has its tip at the hinge.
            Vector2 far = new Vector2(side.x != 0 ? -side.x * h.x : h.x, side.y != 0 ? -side.y * h.y : h.y);
            Vector2 far2 = new Vector2(side.x != 0 ? far.x : -h.x, side.y != 0 ? far.y : -h.y);
            // The depth comes from the OpenWay layer, so the line is drawn at that layer's z.
            float z = VirtualCCHelper.GetZValue("OpenWay");
            LineRenderer line = DesignCanvas.Child<LineRenderer>(body, "OpenWay");
            line.useWorldSpace = false;
            line.positionCount = 3;
            line.SetPositions(new Vector3[]
            {
                new Vector3(c.x + far.x, c.y + far.y, z),
                new Vector3(c.x + side.x * h.x, c.y + side.y * h.y, z),
                new Vector3(c.x + far2.x, c.y + far2.y, z)
            });
            return body;
        }
    }
}
