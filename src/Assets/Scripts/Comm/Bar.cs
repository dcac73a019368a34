/*
 * Builds the mesh for one straight bar between P1M and P2M. CalCorners derives four corners from
 * the bar's position, width and end cuts; CalVertices2D turns them into one flat quad,
 * CalVertices3D into a six-faced box, and ReCal pushes the result to the attached object. Frame
 * bars (Left, Right, Top, Bottom) treat P1M–P2M as their outer edge and shorten the inner edge at
 * both ends, which gives mitred corners; other bars are centred on the line and have square ends.
 * The UpdateBar overloads only store values, so ReCal must follow before the mesh changes.
 */
using Assets.Scripts.Interface;
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 直梁：两点之间给定宽度的型材
    /// P1M/P2M 为外边线（边框梁）或中线（中梃），顶点以中心点为原点。
    /// </summary>
    public class Bar : CCBase
    {
        protected Vector3[] _vertices;
        protected Vector3[] _normals;
        protected Vector3[] _vertices4;
        protected Vector3[] _vertices4World;
        protected int[] _triangles;
        protected Vector2[] _uvs;

        /// <summary>
        /// All M values are metres; the default is 0.06 m, which BarWidthMM reads as 60.
        /// </summary>
        protected float _barWidthM = 0.06f;
        public BarPosition _barPosition;
        protected BarCutType _barCutType;
        protected QuaDrangleBarJoinType _quaDrangleBarJoinType = QuaDrangleBarJoinType.StraightInclined;
        protected BarType _barType;
        /// <summary>
        /// Lengths of the outer and inner edge, set by CalCorners and used as the V texture
        /// coordinate at each edge's far end, so the texture scale follows the edge length.
        /// </summary>
        protected float profileLengthLeft;
        protected float profileLengthRight;
        /// <summary>
        /// Depth of the flat quad and centre of the 3D box; InitAlign sets it to 0.
        /// </summary>
        protected float zPos;
        // 两端内缩量（边框梁45度拼角时为梁宽）
        protected float _p1Cut;
        protected float _p2Cut;

        public BarAlignType _barAlign;

        public Bar()
        {
            TypeName = "Bar";
        }

        /// <summary>
        /// The order of steps matters: the cuts depend on the position and width set just before,
        /// and CalVertices needs both the cuts and zPos.
        /// </summary>
        public Bar(BarPosition barPosition, Vector2 _p1, Vector2 _p2, float barWidthM)
        {
            TypeName = "Bar";
            P1M = _p1;
            P2M = _p2;
            _barPosition = barPosition;
            _barWidthM = barWidthM;
            InitAttactBar();
            InitAlign();
            CalVertices();
        }

        public Vector3[] Vertices
        {
            get { return _vertices; }
        }

        public BarPosition BarPosition
        {
            get { return _barPosition; }
        }

        public float BarWidthM
        {
            get { return _barWidthM; }
            set { _barWidthM = value; }
        }

        public float BarWidthMM
        {
            get { return _barWidthM * 1000; }
            set { _barWidthM = value * 0.001f; }
        }

        public float HalfLengthM
        {
            get { return Vector2.Distance(P1M, P2M) * 0.5f; }
        }

        /// <summary>
        /// 型材厚度的一半（3D）
        /// </summary>
        public float HalfZLength
        {
            get { return 0.03f; }
        }

        /// <summary>
        /// 部件GameObject的位置（中心点）
        /// </summary>
        public Vector3 PosOffset3M
        {
            get { return new Vector3(CenterPtM.x, CenterPtM.y, 0); }
        }

        /// <summary>
        /// 对齐点：边框梁为外边线中点，中梃为中线中点
        /// </summary>
        public Vector2 AlignPM
        {
            get { return CenterPtM; }
        }

        public Vector2 P1MMCC
        {
            get { return P1MM; }
        }

        public Vector2 P2MMCC
        {
            get { return P2MM; }
        }

        /// <summary>
        /// 指向型材内侧的单位向量
        /// </summary>
        public Vector2 InDirection
        {
            get
            {
                // Frame sides have a fixed inward direction whatever the point order. A mullion
                // uses the left normal of P1M→P2M, e.g. P1M (0,0) and P2M (1,0) give (0,1).
                Vector2 dir = (P2M - P1M).normalized;
                Vector2 n = new Vector2(-dir.y, dir.x);
                switch (_barPosition)
                {
                    case BarPosition.Left: return new Vector2(1, 0);
                    case BarPosition.Right: return new Vector2(-1, 0);
                    case BarPosition.Top: return new Vector2(0, -1);
                    case BarPosition.Bottom: return new Vector2(0, 1);
                    default: return n;
                }
            }
        }

        public bool IsFrameBar
        {
            get
            {
                return _barPosition == BarPosition.Left || _barPosition == BarPosition.Right ||
                    _barPosition == BarPosition.Top || _barPosition == BarPosition.Bottom;
            }
        }

        /// <summary>
        /// 两端内缩量，边框梁按45度拼角
        /// </summary>
        protected void InitAttactBar()
        {
            // Mullions get no cut, so their ends stay square.
            _p1Cut = IsFrameBar ? _barWidthM : 0;
            _p2Cut = IsFrameBar ? _barWidthM : 0;
        }

        protected void InitAlign()
        {
            zPos = 0;
        }

        public bool IsHorizontal()
        {
            // The FloatEpsilon tolerance lets points that differ only by rounding still count as
            // level.
            return Math.Abs(P1M.y - P2M.y) < VirtualCCHelper.FloatEpsilon;
        }

        public bool IsVertical()
        {
            return Math.Abs(P1M.x - P2M.x) < VirtualCCHelper.FloatEpsilon;
        }

        /// <summary>
        /// 2D顶点总是计算（轮廓线由它得到），3D模式再计算立体网格
        /// </summary>
        public void CalVertices()
        {
            CalVertices2D();
            // In 3D, the 2D pass still sets LineVertices to the four corners, and then the 3D pass
            // replaces _vertices with 24 box vertices.
            if (VirtualCCHelper.MCCShowMode != ShowMode.TwoDMode && VirtualCCHelper.MCCShowMode != ShowMode.None)
            {
                CalVertices3D();
            }
        }

        /// <summary>
        /// 四个顶点：内起点、外起点、内终点、外终点（相对中心点）
        /// </summary>
        protected Vector2[] CalCorners()
        {
            Vector2 c = CenterPtM;
            Vector2 dir = (P2M - P1M).normalized;
            Vector2 inDir = InDirection;
            Vector2 outStart, outEnd;
            float w = _barWidthM;
            // For a frame bar the given points are the outer edge; for a mullion they are the
            // centre line, so its outer edge lies half a width against InDirection.
            if (IsFrameBar)
            {
                outStart = P1M;
                outEnd = P2M;
            }
            else
            {
                outStart = P1M - inDir * (w * 0.5f);
                outEnd = P2M - inDir * (w * 0.5f);
            }
            // E.g. a Bottom frame bar from (0,0) to (1,0) with width 0.06 has inDir (0,1) and both
            // cuts 0.06, so the inner corners are (0.06,0.06) and (0.94,0.06). The outer edge is 1
            // long and the inner edge 0.88, a trapezoid with 45° ends.
            Vector2 inStart = outStart + inDir * w + dir * _p1Cut;
            Vector2 inEnd = outEnd + inDir * w - dir * _p2Cut;
            profileLengthLeft = Vector2.Distance(outStart, outEnd);
            profileLengthRight = Vector2.Distance(inStart, inEnd);
            // CheckIn relies on this corner order and walks it as 0,1,3,2 to follow the outline.
            return new Vector2[] { inStart - c, outStart - c, inEnd - c, outEnd - c };
        }

        public virtual void CalVertices2D()
        {
            Vector2[] pts = CalCorners();
            _vertices = new Vector3[4];
            _vertices4 = new Vector3[4];
            _vertices4World = new Vector3[4];
            _normals = new Vector3[4];
            _uvs = new Vector2[4];
            for (int i = 0; i < 4; i++)
            {
                _vertices[i] = new Vector3(pts[i].x, pts[i].y, zPos);
                _vertices4[i] = _vertices[i];
                _vertices4World[i] = _vertices[i] + PosOffset3M;
                _normals[i] = Vector3.back;
            }
            // Two triangles, 0-1-2 and 3-2-1, cover the quad and share the diagonal from outer
            // start to inner end.
            _triangles = new int[] { 0, 1, 2, 3, 2, 1 };
            _uvs[0] = new Vector2(1, 0);
            _uvs[1] = new Vector2(0, 0);
            // U is 1 along the inner edge and 0 along the outer; V runs from 0 at the start to
            // that edge's own length at the end.
            _uvs[2] = new Vector2(1, profileLengthRight);
            _uvs[3] = new Vector2(0, profileLengthLeft);
            // LineVertices gets its own array, so the four-corner outline stays when the 3D pass
            // replaces _vertices.
            LineVertices = (Vector3[])_vertices.Clone();
        }

        /// <summary>
        /// 六个面，每面4个顶点，顺序与2D四边形一致
        /// </summary>
        public virtual void CalVertices3D()
        {
            Vector2[] p = CalCorners();
            float h = HalfZLength;
            Vector3[] front = new Vector3[4];
            Vector3[] back = new Vector3[4];
            for (int i = 0; i < 4; i++)
            {
                front[i] = new Vector3(p[i].x, p[i].y, zPos - h);
                back[i] = new Vector3(p[i].x, p[i].y, zPos + h);
            }
            // Front face at zPos − h, then back, then four sides. Each face lists its corners so
            // that the same index pattern as the 2D quad covers it.
            _vertices = new Vector3[]
            {
                front[0], front[1], front[2], front[3],
                back[2], back[3], back[0], back[1],
                back[0], front[0], back[2], front[2],
                front[1], back[1], front[3], back[3],
                front[3], back[3], front[2], back[2],
                back[1], front[1], back[0], front[0]
            };
            _normals = new Vector3[24];
            // One normal per face, in the face order used for _vertices, applied to that face's
            // four vertices.
            Vector3[] faceNormals = { Vector3.back, Vector3.forward, Vector3.left, Vector3.right, Vector3.up, Vector3.down };
            _triangles = new int[36];
            _uvs = new Vector2[24];
            _vertices4 = new Vector3[24];
            for (int f = 0; f < 6; f++)
            {
                for (int k = 0; k < 4; k++)
                {
                    _normals[f * 4 + k] = faceNormals[f];
                }
                _uvs[f * 4] = new Vector2(1, 0);
                _uvs[f * 4 + 1] = new Vector2(0, 0);
                _uvs[f * 4 + 2] = new Vector2(1, profileLengthRight);
                _uvs[f * 4 + 3] = new Vector2(0, profileLengthLeft);
                int v = f * 4;
                // Each face repeats the 2D pattern offset by its first vertex, e.g. face 2 gives
                // triangles 8-9-10 and 11-10-9.
                int t = f * 6;
                _triangles[t] = v;
                _triangles[t + 1] = v + 1;
                _triangles[t + 2] = v + 2;
                _triangles[t + 3] = v + 3;
                _triangles[t + 4] = v + 2;
                _triangles[t + 5] = v + 1;
            }
            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = _vertices[i];
            }
        }

        /// <summary>
        /// 重算顶点并刷新网格、材质与轮廓线
        /// </summary>
        public override void ReCal()
        {
            CalVertices();
            // Without an attached object, only the arrays are recalculated.
            if (AttachObject == null)
            {
                return;
            }
            AttachObject.transform.localPosition = PosOffset3M;
            DesignCanvas.ApplyMesh(AttachObject, _vertices, _triangles, _normals, _uvs,
                VirtualCCHelper.MCCShowMode == ShowMode.ThreeDMode ? "Materials/BarThree" : "Materials/Bar");
            SelfManager managedObject = AttachObject.GetComponent<SelfManager>();
            // When a SelfManager is present it gets the four-corner outline from the 2D pass and
            // its point count, even in 3D mode.
            if (managedObject != null)
            {
                managedObject.LocalPos = PosOffset3M;
                managedObject.Vertices4World = LineVertices;
                managedObject.ptNumber = LineVertices.Length;
            }
        }

        /// <summary>
        /// 设置两端内缩（拼角）后重算
        /// </summary>
        public void SetCut(float p1CutM, float p2CutM)
        {
            _p1Cut = p1CutM;
            _p2Cut = p2CutM;
        }

        public virtual void UpdateBar(Vector2 _p1, Vector2 _p2)
        {
            P1M = _p1;
            P2M = _p2;
        }

        public virtual void UpdateBar(BarPosition barPosition, BarCutType barCutType, Vector2 _p1, Vector2 _p2, float arcHeightM,
            QuaDrangleBarJoinType quaDrangleBarJoinType = QuaDrangleBarJoinType.StraightInclined)
        {
            P1M = _p1;
            P2M = _p2;
            _barPosition = barPosition;
            _barCutType = barCutType;
            _quaDrangleBarJoinType = quaDrangleBarJoinType;
        }

        public virtual void UpdateBar(Vector2 _p1, Vector2 _p2, float arcHeightM)
        {
            P1M = _p1;
            P2M = _p2;
        }

        public virtual float GetMinY()
        {
            float minY = float.MaxValue;
            // Before any vertices exist, the centre's y is returned.
            if (_vertices == null) return CenterPtM.y;
            for (int i = 0; i < _vertices.Length; i++)
            {
                minY = Math.Min(minY, _vertices[i].y);
            }
            // Vertices are relative to the centre, so the centre's y is added back.
            return minY + CenterPtM3.y;
        }

        public override bool CheckIn(Vector3 touchPt)
        {
            if (_vertices == null) return false;
            // The corners are rebuilt from CalCorners and shifted back by the centre instead of
            // being read from _vertices, so the hit test is the same in 2D and 3D mode.
            Vector3 worldPt = DesignCanvas.ScreenToDrawPlane(touchPt, AttachObject);
            Vector2[] p = CalCorners();
            Vector2 c = CenterPtM;
            // Corners 0, 1, 3, 2 run inner start, outer start, outer end, inner end, an outline
            // that does not cross itself.
            return VirtualCCHelper.IsInPolygon(new Vector2(worldPt.x, worldPt.y),
                new System.Collections.Generic.List<Vector2> { p[0] + c, p[1] + c, p[3] + c, p[2] + c });
        }
    }
}
