/*
 * Top bar built from two straight slanted segments, from P1M up to an apex and down to P2M.
 * UpdateSize stores the three points and recomputes vertices. CalVertices2D offsets both segment
 * lines inward by the bar width, intersects them with each other and with vertical lines just
 * inside the ends, and emits two quads relative to CenterPtM. The 3D path reuses the same 2D mesh.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 折梁：P1M 到顶点、顶点到 P2M 两段斜梁，八个顶点（FrameTR 的顶梁）
    /// 每段四个顶点按 内起点、外起点、内终点、外终点，相对中心点
    /// </summary>
    public class FoldingBar : Bar
    {
        private Vector2 topPtM;

        public FoldingBar(Vector2 _p1, Vector2 _p2, Vector2 _topPt, float barWidthM)
        {
            TypeName = "FoldingBar";
            _barPosition = BarPosition.Top;
            _barWidthM = barWidthM;
            UpdateSize(_p1, _p2, _topPt);
        }

        public Vector2 TopPtM
        {
            get { return topPtM; }
        }

        public override void UpdateSize(Vector2 _p1, Vector2 _p2, Vector2 _endPt)
        {
            P1M = _p1;
            P2M = _p2;
            topPtM = _endPt;
            CalVertices();
        }

        /// <summary>
        /// 两直线 a1a2 与 b1b2 的交点
        /// </summary>
        private static Vector2 Intersect(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2)
        {
            Vector2 da = a2 - a1;
            Vector2 db = b2 - b1;
            float denom = da.x * db.y - da.y * db.x;
            // Nearly parallel lines, such as collinear segments, return a2 instead of dividing by
            // almost zero.
            if (Math.Abs(denom) < VirtualCCHelper.FloatEpsilon) return a2;
            float t = ((b1.x - a1.x) * db.y - (b1.y - a1.y) * db.x) / denom;
            return a1 + da * t;
        }

        private static Vector2 InNormal(Vector2 from, Vector2 to)
        {
            Vector2 d = (to - from).normalized;
            // Rotates the direction 90 degrees clockwise; for a segment rising to the right this
            // points down and right, under the bar.
            return new Vector2(d.y, -d.x);
        }

        public override void CalVertices2D()
        {
            float w = _barWidthM;
            Vector2 c = CenterPtM;
            Vector2 nl = InNormal(P1M, topPtM);
            Vector2 nr = InNormal(topPtM, P2M);
            Vector2 inApex = Intersect(P1M + nl * w, topPtM + nl * w, topPtM + nr * w, P2M + nr * w);
            // The second line here is vertical at x = P1M.x + w; the right end mirrors it at P2M.x
            // - w.
            Vector2 inLeft = Intersect(P1M + nl * w, topPtM + nl * w, P1M + new Vector2(w, 0), P1M + new Vector2(w, -1));
            Vector2 inRight = Intersect(topPtM + nr * w, P2M + nr * w, P2M - new Vector2(w, 0), P2M - new Vector2(w, 1));
            Vector2[] pts = { inLeft, P1M, inApex, topPtM, inApex, topPtM, inRight, P2M };
            _vertices = new Vector3[8];
            _normals = new Vector3[8];
            _uvs = new Vector2[8];
            for (int i = 0; i < 8; i++)
            {
                _vertices[i] = new Vector3(pts[i].x - c.x, pts[i].y - c.y, zPos);
                _normals[i] = Vector3.back;
                _uvs[i] = new Vector2(i % 2 == 0 ? 1 : 0, i % 4 >= 2 ? 1 : 0);
            }
            _vertices4 = (Vector3[])_vertices.Clone();
            // Triangles 0-1-2 and 3-2-1 make the left quad; 4-5-6 and 7-6-5 make the right one.
            _triangles = new int[] { 0, 1, 2, 3, 2, 1, 4, 5, 6, 7, 6, 5 };
            LineVertices = (Vector3[])_vertices.Clone();
        }

        public override void CalVertices3D()
        {
            // 立体时两段各自按直梁的六个面算
            CalVertices2D();
        }
    }
}
