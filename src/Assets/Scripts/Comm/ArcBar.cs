/*
 * Builds the flat or extruded mesh, the closed outline and the texture coordinates of a curved
 * bar. The bar's outer edge is a circular arc through its two end points and an apex raised by the
 * arc height, and its inner edge lies one bar width closer to the arc center. Init stores the
 * ends, width, height and ArcBarType, then calls the parameterless CalVertices inherited from Bar.
 * CalVertices2D and CalVertices3D allocate the arrays and triangle lists and pass control to
 * private dispatchers, which pick one builder per type. Each builder works relative to CenterPtM,
 * sweeps 40 segments and writes arcCenterPt, the radii, LineVertices and the UVs; most also record
 * the inner end points that the properties and GetMinY read back. ReCal puts those arrays into a
 * fresh Unity Mesh and hands the outline to the attached SelfManager, while UpdateBar only stores
 * new inputs for the next rebuild.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    //弧形梁
    public class ArcBar : Bar
    {
        /// <summary>
        /// Arc center in the bar's local frame, where CenterPtM is the origin. Every builder
        /// overwrites it on each rebuild, so a value set through ArcCenterPt lasts only until the
        /// next CalVertices2D or CalVertices3D. ArcCenterWorldPt adds CenterPtM back.
        /// </summary>
        protected Vector2 arcCenterPt;
        /// <summary>
        /// outRadius is the distance from the fitted center to the apex, and inRadius is that minus
        /// the bar width. Example: half length 1 and arc height 0.5 give center (0, -0.75) and
        /// outer radius 1.25; with width 0.1 the inner radius is 1.15.
        /// </summary>
        private float outRadius;
        private float inRadius;
        /// <summary>
        /// Height of the apex above the chord, in meters. The 0.5 default is replaced in Init by
        /// the constructor argument, so it only matters if a subclass skips Init.
        /// </summary>
        protected float _arcHeightM = 0.5f;
        /// <summary>
        /// Chooses which builder the dispatchers run. Only Init writes it, so UpdateBar cannot turn
        /// a bar into another kind.
        /// </summary>
        private ArcBarType arcBarType;//弧形梁类型
        /// <summary>
        /// Inner end points in the local frame. CalVerticesH, CalVerticesV, CalVerticesFrameArc and
        /// the V and FrameArc 3D builders write them. CalVerticesH3D and the FrameUC builder leave
        /// them as they were.
        /// </summary>
        private Vector2 leftInPt;//左内点坐标
        private Vector2 rightInPt;//右内点坐标
        /// <summary>
        /// Offsets from each end point that define the lines cutting the inner circle in
        /// CalVerticesFrameUC, the only method that reads them. Only the eight-argument constructor
        /// sets them; otherwise both stay Vector2.zero.
        /// </summary>
        private Vector2 p1Offset;//起始点偏移
        private Vector2 p2Offset;//终点偏移

        /// <summary>
        /// The only method in this class that assigns these four local points is
        /// CalVerticesFrameUC. They hold its outer ends (pt1, pt2) and chosen inner intersections.
        /// LeftOutPt and RightOutPt turn them into world points by adding CenterPtM.
        /// </summary>
        public Vector2 LeftOutPtLocal;//局部坐标点
        public Vector2 LeftInPtLocal;
        public Vector2 RightOutPtLocal;
        public Vector2 RightInPtLocal;
        //p1, p2    左右
        public ArcBar(BarPosition barPosition, Vector2 _p1, Vector2 _p2, float barWidthM, float arcHeightM) {
            Init(barPosition, ArcBarType.Horizental, _p1, _p2, barWidthM, arcHeightM);
        }

        /// <summary>
        /// Same as the shorthand constructor, but the caller picks the ArcBarType.
        /// </summary>
        public ArcBar(BarPosition barPosition, ArcBarType _arcBarType, Vector2 _p1, Vector2 _p2, float barWidthM, float arcHeightM) {
            Init(barPosition, _arcBarType, _p1, _p2, barWidthM, arcHeightM);
        }

        //不规则框
        public ArcBar(BarPosition barPosition, ArcBarType _arcBarType, Vector2 _p1, Vector2 _p2, float barWidthM, float arcHeightM,
            Vector2 _p1Offset, Vector2 _p2Offset) {
            // The offsets must be stored before Init, because Init already builds geometry and the
            // FrameUC builder reads them there.
            p1Offset = _p1Offset;
            p2Offset = _p2Offset;
            Init(barPosition, _arcBarType, _p1, _p2, barWidthM, arcHeightM);
        }

        /// <summary>
        /// Setting the height only stores it; the mesh changes only after a later rebuild such as
        /// ReCal.
        /// </summary>
        public float ArcHeightM {
            get {
                return _arcHeightM;
            }
            set {
                _arcHeightM = value;
            }
        }

        /// <summary>
        /// Millimetre view of the same height, passed through the VirtualCCHelper rounding helpers
        /// in both directions. Example: 0.5 m reads as 500; writing 1200 stores 1.2 m (each after
        /// that helper's rounding).
        /// </summary>
        public float ArcHeightMM {
            get {
                return VirtualCCHelper.RoundMM(_arcHeightM * 1000);
            }
            set {
                _arcHeightM = VirtualCCHelper.RoundM(value * 0.001f);
            }
        }

        //弧形中心点
        public Vector2 ArcCenterPt {
            // Setting this has no effect on the mesh and is overwritten by the next builder run.
            get {
                return arcCenterPt;
            }
            set {
                arcCenterPt = value;
            }
        }

        /// <summary>
        /// World position of the arc center. Example: local center (0, -0.75) with CenterPtM (3, 2)
        /// gives (3, 1.25).
        /// </summary>
        public Vector2 ArcCenterWorldPt {
            get {
                return arcCenterPt + CenterPtM;
            }
        }

        //弧形外径
        public float OutRadius {
            // The setter stores a value that the next builder run replaces with the distance from
            // the center to the apex.
            get {
                return outRadius;
            }
            set {
                outRadius = value;
            }
        }

        //弧形内径
        public float InRadius {
            // inRadius is derived as outRadius minus the bar width on every rebuild; a width
            // larger than the outer radius would make it negative.
            get {
                return inRadius;
            }
            set {
                inRadius = value;
            }
        }

        //左内点坐标
        public Vector2 LeftInPt {
            // World coordinates of leftInPt, i.e. the local inner end shifted by CenterPtM. The
            // value depends on which builder ran last (see the field).
            get {
                return leftInPt + CenterPtM;
            }
        }

        //右内点坐标
        public Vector2 RightInPt {
            // Mirror of LeftInPt for the right end; in the V builders it is the x-mirror of the
            // left point.
            get {
                return rightInPt + CenterPtM;
            }
        }

        /// <summary>
        /// Reads the public local field, so it reflects the FrameUC builder's results or whatever a
        /// caller assigned.
        /// </summary>
        public Vector2 LeftOutPt {
            get {
                return LeftOutPtLocal + CenterPtM;
            }
        }

        public Vector2 RightOutPt {
            get {
                return RightOutPtLocal + CenterPtM;
            }
        }

        //初始化
        private void Init(BarPosition barPosition, ArcBarType _arcBarType, Vector2 _p1, Vector2 _p2, float barWidthM, float arcHeightM) {
            // Init stores every input first and runs the geometry step last, because the builders
            // read P1M, P2M, the width, the arc height and the type set here.
            _barType = BarType.Triangle;
            _arcHeightM = arcHeightM;
            arcBarType = _arcBarType;
            TypeName = "ArcBar";
            P1M = _p1;
            P2M = _p2;
            _barPosition = barPosition;
            _barWidthM = barWidthM;
            InitAttactBar();
            InitAlign();//计算中心点
            CalVertices();
        }

        public override void CalVertices2D() {
            // Forty segments give 4 × 40 = 160 vertices and 40 × 2 × 3 = 240 triangle indices,
            // i.e. one quad of two triangles per segment.
            int segments = 40;
            int vertexNumber = 4 * segments;
            int triangleNumber = segments * 2 * 3;
            _vertices = new Vector3[vertexNumber];
            _normals = new Vector3[vertexNumber];
            _vertices4 = new Vector3[vertexNumber];
            _vertices4World = new Vector3[vertexNumber];
            _triangles = new int[triangleNumber];
            _uvs = new Vector2[vertexNumber];
            // The dispatcher fills _vertices, LineVertices and _uvs in place. The arrays must be
            // allocated first, because each builder throws if _vertices is null.
            CalVertices(segments);

            for (int i = 0; i < _vertices.Length; i++) {
                // These arrays are declared as Vector3, so each Vector4 is implicitly converted
                // and its w is dropped, leaving a plain copy of the positions.
                _vertices4[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);
                _vertices4World[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);
            }
            // Each segment's four vertices are laid out as inner-start, outer-start, inner-end,
            // outer-end. The pattern (v, v+1, v+2) and (v+3, v+2, v+1) splits that quad along the
            // outer-start/inner-end diagonal. Example: the second segment uses vertices 4–7 and
            // produces indices 4,5,6,7,6,5.
            int ti = 0;
            int vertexPos = 0;
            while (ti < triangleNumber) {
                _triangles[ti] = vertexPos;
                _triangles[ti + 1] = vertexPos + 1;
                _triangles[ti + 2] = vertexPos + 2;

                _triangles[ti + 3] = vertexPos + 3;
                _triangles[ti + 4] = vertexPos + 2;
                _triangles[ti + 5] = vertexPos + 1;

                ti += 6;
                vertexPos += 4;
            }

            // The flat mesh lies in the XY plane, so every vertex gets the same normal.
            for (int i = 0; i < 4 * segments; i++) {
                _normals[i] = Vector3.back;
            }
        }

        //计算弧形
        //弧形梁
        //水平弧形梁/垂直弧形梁
        private void CalVertices(int segments) {
            // If the type matches none of the four cases, no builder runs, and the arrays keep the
            // zeros from allocation.
            if (arcBarType == ArcBarType.Horizental) {
                CalVerticesH(segments);
            } else if (arcBarType == ArcBarType.Vertical) {
                CalVerticesV(segments);
            } else if (arcBarType == ArcBarType.FrameArc) {
                CalVerticesFrameArc(segments);
            } else if (arcBarType == ArcBarType.FrameUC) {
                CalVerticesFrameUC(segments);
            }
        }

        //水平弧形梁
        private void CalVerticesH(int segments) {
            // Guards against calling a builder before CalVertices2D or CalVertices3D has allocated
            // the arrays.
            if (_vertices == null) {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }

            // Both profile lengths are set to the full chord length 2 × HalfLengthM. Example: half
            // length 1.2 gives 2.4.
            profileLengthLeft = profileLengthRight = 2 * HalfLengthM;
            float barWidth = _barWidthM;
            float halfBarWidth = barWidth * 0.5f;
            float halfLengthM = HalfLengthM;
            // Local frame: the chord runs along the x axis, centered on the origin, from pt1
            // (left) to pt2 (right), and the apex pt3 sits on the y axis at the arc height.
            Vector2 pt1 = new Vector2(-halfLengthM, 0);
            Vector2 pt2 = new Vector2(halfLengthM, 0);
            Vector2 pt3 = new Vector2(0, _arcHeightM);
            // The returned point is used as the arc center, and the outer radius is its distance
            // to pt3. Example: pt1 (-1, 0), pt2 (1, 0) and pt3 (0, 0.5) give center (0, -0.75) and
            // radius 1.25.
            Vector2 centerPt = VirtualCCHelper.GetArcCenterPt(pt1, pt3, pt2);

            arcCenterPt = centerPt;
            outRadius = Vector2.Distance(centerPt, pt3);
            inRadius = outRadius - barWidth;

            // Center at or below the chord means the arc is at most a half circle (arc height ≤
            // half length), so the short arc between the ends is swept. A higher apex puts the
            // center above the chord and takes the else branch.
            if (pt1.y >= centerPt.y) {
                Vector2 v1 = pt1 - centerPt;
                Vector2 v2 = pt2 - centerPt;
                Vector2 baseVec = new Vector2(1, 0);
                // The angles are treated as degrees measured from +x, because they are later
                // passed to ConvertDegreesToRadians. Example from the center (0, -0.75): pt2 lies
                // at about 36.87° and pt1 at about 143.13°, so ada ≈ 106.26° and stepAngle ≈
                // 2.657° for 40 segments.
                float a1 = VirtualCCHelper.AngleBetween(baseVec, v1);
                float a2 = VirtualCCHelper.AngleBetween(baseVec, v2);
                float ada = Math.Abs(a1 - a2);
                float stepAngle = ada / segments;

                int index = 0;
                // Counting i down from segments starts the sweep at a2 + ada, which is the left
                // end, and walks clockwise toward the right end at a2. Quad 0 therefore sits at
                // pt1 and quad 39 at pt2. The inner and outer points of one quad share the same
                // angle.
                for (int i = segments; i > 0; i--) {
                    float a21 = VirtualCCHelper.ConvertDegreesToRadians(a2 + i * stepAngle);
                    float a22 = VirtualCCHelper.ConvertDegreesToRadians(a2 + (i - 1) * stepAngle);
                    Vector2 v11 = new Vector2((float)(inRadius * Math.Cos(a21)), (float)(inRadius * Math.Sin(a21)));
                    Vector2 v12 = new Vector2((float)(outRadius * Math.Cos(a21)), (float)(outRadius * Math.Sin(a21)));
                    Vector2 v21 = new Vector2((float)(inRadius * Math.Cos(a22)), (float)(inRadius * Math.Sin(a22)));
                    Vector2 v22 = new Vector2((float)(outRadius * Math.Cos(a22)), (float)(outRadius * Math.Sin(a22)));

                    // Positions are shifted back from center-relative to the bar's local frame.
                    // Each quad is stored in the order inner-start, outer-start, inner-end,
                    // outer-end, which the triangle and outline code relies on.
                    _vertices[index++] = v11 + centerPt;
                    _vertices[index++] = v12 + centerPt;
                    _vertices[index++] = v21 + centerPt;
                    _vertices[index++] = v22 + centerPt;
                }

                //修正顶点
                Vector2 cutPt1 = Vector2.zero, cutPt2 = Vector2.zero;
                // Near the ends, inner-circle points on the same rays as pt1 and pt2 drop below
                // the chord. cutPt1 and cutPt2 are the inner circle's crossings with the chord
                // line. Example: inner radius 1.15 about (0, -0.75) meets y = 0 at x ≈ ±0.872.
                bool cutF = VirtualCCHelper.LineInterCircle(pt1, pt2, centerPt, inRadius * inRadius, ref cutPt1, ref cutPt2);
                // Only even indices are visited, which are the inner points in the quad layout.
                // The first 80 of the 160 vertices belong to the left 20 segments and take cutPt1,
                // and the right half takes cutPt2, relying on the order in which LineInterCircle
                // returns the two crossings.
                for (int i = 0; i < (int)(_vertices.Length * 0.5f); i += 2) {
                    if (_vertices[i].y < 0) {
                        _vertices[i] = cutPt1;
                    }
                }

                for (int i = (int)(_vertices.Length * 0.5f); i < _vertices.Length; i += 2) {
                    if (_vertices[i].y < 0) {
                        _vertices[i] = cutPt2;
                    }
                }

                //顶点创建
                int lineVertNum = 2 * segments + 2 + 1;
                LineVertices = new Vector3[lineVertNum];
                index = 0;
                LineVertices[index++] = _vertices[0];
                for (int i = 0, j = 0; i < segments; i++) {
                    LineVertices[index++] = _vertices[j + 1];
                    if (i == segments - 1) {
                        LineVertices[index++] = _vertices[j + 3];
                        LineVertices[index++] = _vertices[j + 2];
                    }
                    j += 4;
                }
                // Walks the quads backwards from the last one at index length - 4, so the inner
                // edge is traced from the right end back to the left start.
                for (int i = segments - 1, j = _vertices.Length - 4; i >= 0; i--, j -= 4) {
                    LineVertices[index++] = _vertices[j];
                }

                //创建多边形
                Vector2 leftPt = pt1;
                Vector2 leftRightPt1 = Vector2.zero, leftRightPt2 = Vector2.zero;
                VirtualCCHelper.LineInterCircle(pt1, centerPt, centerPt, inRadius * inRadius,
                    ref leftRightPt1, ref leftRightPt2);

                int uvIndex = 0;
                int kIndex = 0;
                // v is arc length: each vertex's angle from the left-end direction, in radians,
                // times its own radius. Example: the outer point one step in sits 2.657° (0.0464
                // rad) from pt1, giving v ≈ 1.25 × 0.0464 ≈ 0.058. The texture therefore stretches
                // with the bar's real length.
                for (int i = 0; i < segments; i++) {
                    Vector2 leftDirection = leftPt - arcCenterPt;
                    float region1Angle1Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex].x, _vertices[kIndex].y) - arcCenterPt, leftDirection));
                    float region1Angle2Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 1].x, _vertices[kIndex + 1].y) - arcCenterPt, leftDirection));
                    float region1Angle3Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 2].x, _vertices[kIndex + 2].y) - arcCenterPt, leftDirection));
                    float region1Angle4Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 3].x, _vertices[kIndex + 3].y) - arcCenterPt, leftDirection));

                    // u is 1 on the inner edge and 0 on the outer edge, so the texture spans the
                    // bar width once.
                    _uvs[uvIndex] = new Vector2(1.0f, region1Angle1Value);
                    _uvs[uvIndex + 1] = new Vector2(0.0f, region1Angle2Value);
                    _uvs[uvIndex + 2] = new Vector2(1.0f, region1Angle3Value);
                    _uvs[uvIndex + 3] = new Vector2(0.0f, region1Angle4Value);
                    uvIndex += 4;
                    kIndex += 4;
                }
            } else {//下弧形梁
                // Arc higher than a half circle. Example: half length 1 and height 1.5 put the
                // center at (0, 0.4167) with radius 1.0833. pt2 then lies at -22.6° and pt1 at
                // -157.4°, which become 337.4° and 202.6° after wrapping.
                Vector2 v1 = pt1 - centerPt;
                Vector2 v2 = pt2 - centerPt;
                Vector2 baseVec = new Vector2(1, 0);
                float a1 = VirtualCCHelper.AngleBetween(baseVec, v1);
                float a2 = VirtualCCHelper.AngleBetween(baseVec, v2);
                if (a1 < 0) {
                    a1 += 360;
                }
                if (a2 < 0) {
                    a2 += 360;
                }
                // 360 minus the plain difference takes the long way round. In the example, 360 -
                // 134.8 = 225.2°, about 5.63° per segment, sweeping from 562.6° (the left end)
                // down through 450° (the top) to 337.4°.
                float ada = 360 - Math.Abs(a1 - a2);
                float stepAngle = ada / segments;

                Vector2 cpt1 = Vector2.zero, cpt2 = Vector2.zero;
                // The inner edge ends where the horizontal line through the chord (x from -100 to
                // 100) cuts the inner circle, sorted so cpt1 is the left crossing. Example: inner
                // radius 0.9833 gives x ≈ ±0.891 at y = 0, so no later snapping is needed in this
                // branch.
                VirtualCCHelper.LineInterCircle(new Vector2(-100, pt1.y), new Vector2(100, pt1.y), centerPt, inRadius * inRadius,
                    ref cpt1, ref cpt2);
                if (cpt1.x > cpt2.x) {
                    Vector2 tempPt = cpt1;
                    cpt1 = cpt2;
                    cpt2 = tempPt;
                }
                Vector2 v3 = cpt1 - centerPt;
                // The right inner end is built as the x-mirror of cpt1 rather than taken from
                // cpt2, because the arc is symmetric about the y axis.
                Vector2 v4 = new Vector2(-cpt1.x, cpt1.y) - centerPt;
                float a3 = VirtualCCHelper.AngleBetween(baseVec, v3);
                float a4 = VirtualCCHelper.AngleBetween(baseVec, v4);
                if (a3 < 0) {
                    a3 += 360;
                }
                if (a4 < 0) {
                    a4 += 360;
                }
                float ada2 = 360 - Math.Abs(a3 - a4);
                float stepAngle2 = ada2 / segments;

                int index = 0;
                // The outer and inner points use separate angle ranges (a2/stepAngle and
                // a4/stepAngle2), since the inner arc runs between the chord crossings and not
                // along the rays through pt1 and pt2. Quad order and layout match the upper
                // branch.
                for (int i = segments; i > 0; i--) {
                    float a21 = VirtualCCHelper.ConvertDegreesToRadians(a2 + i * stepAngle);
                    float a22 = VirtualCCHelper.ConvertDegreesToRadians(a2 + (i - 1) * stepAngle);
                    Vector2 v12 = new Vector2((float)(outRadius * Math.Cos(a21)), (float)(outRadius * Math.Sin(a21)));
                    Vector2 v22 = new Vector2((float)(outRadius * Math.Cos(a22)), (float)(outRadius * Math.Sin(a22)));

                    float a31 = VirtualCCHelper.ConvertDegreesToRadians(a4 + i * stepAngle2);
                    float a32 = VirtualCCHelper.ConvertDegreesToRadians(a4 + (i - 1) * stepAngle2);
                    Vector2 v11 = new Vector2((float)(inRadius * Math.Cos(a31)), (float)(inRadius * Math.Sin(a31)));
                    Vector2 v21 = new Vector2((float)(inRadius * Math.Cos(a32)), (float)(inRadius * Math.Sin(a32)));

                    _vertices[index++] = v11 + centerPt;
                    _vertices[index++] = v12 + centerPt;
                    _vertices[index++] = v21 + centerPt;
                    _vertices[index++] = v22 + centerPt;
                }

                //顶点创建
                int lineVertNum = 2 * segments + 2 + 1;
                LineVertices = new Vector3[lineVertNum];
                index = 0;
                LineVertices[index++] = _vertices[0];
                for (int i = 0, j = 0; i < segments; i++) {
                    LineVertices[index++] = _vertices[j + 1];
                    if (i == segments - 1) {
                        LineVertices[index++] = _vertices[j + 3];
                        LineVertices[index++] = _vertices[j + 2];
                    }
                    j += 4;
                }
                for (int i = segments - 1, j = _vertices.Length - 4; i >= 0; i--, j -= 4) {
                    LineVertices[index++] = _vertices[j];
                }

                //创建多边形
                Vector2 leftPt = pt1;
                Vector2 leftRightPt1 = Vector2.zero, leftRightPt2 = Vector2.zero;
                VirtualCCHelper.LineInterCircle(pt1, centerPt, centerPt, inRadius * inRadius,
                    ref leftRightPt1, ref leftRightPt2);

                int uvIndex = 0;
                int kIndex = 0;
                for (int i = 0; i < segments; i++) {
                    // Same arc-length v coordinate as above. Angles on this long arc can be large,
                    // so v grows to the full outer or inner arc length at the right end.
                    Vector2 leftDirection = leftPt - arcCenterPt;
                    float region1Angle1Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex].x, _vertices[kIndex].y) - arcCenterPt, leftDirection));
                    float region1Angle2Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 1].x, _vertices[kIndex + 1].y) - arcCenterPt, leftDirection));
                    float region1Angle3Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 2].x, _vertices[kIndex + 2].y) - arcCenterPt, leftDirection));
                    float region1Angle4Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 3].x, _vertices[kIndex + 3].y) - arcCenterPt, leftDirection));

                    _uvs[uvIndex] = new Vector2(1.0f, region1Angle1Value);
                    _uvs[uvIndex + 1] = new Vector2(0.0f, region1Angle2Value);
                    _uvs[uvIndex + 2] = new Vector2(1.0f, region1Angle3Value);
                    _uvs[uvIndex + 3] = new Vector2(0.0f, region1Angle4Value);
                    uvIndex += 4;
                    kIndex += 4;
                }
            }

            //重置leftIntPt、rightInPt
            leftInPt = pt1 + new Vector2(_barWidthM, 0);
            rightInPt = pt2 + new Vector2(-_barWidthM, 0);
        }

        //垂直弧形梁
        private void CalVerticesV(int segments) {
            if (_vertices == null) {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }

            // Only the left profile length is updated here, to the chord length 2 × HalfLengthM.
            profileLengthLeft = 2 * HalfLengthM;
            float barWidth = _barWidthM;
            float halfBarWidth = barWidth * 0.5f;
            float halfLengthM = HalfLengthM;
            Vector2 pt1 = new Vector2(-halfLengthM, 0);
            Vector2 pt2 = new Vector2(halfLengthM, 0);

            Vector2 pt3 = new Vector2(0, _arcHeightM);
            // Same apex and center fit as the horizontal builder: chord on the x axis and apex at
            // (0, arc height).
            Vector2 centerPt = VirtualCCHelper.GetArcCenterPt(pt1, pt3, pt2);

            arcCenterPt = centerPt;
            outRadius = Vector2.Distance(centerPt, pt3);
            inRadius = outRadius - barWidth;

            Vector2 v1 = pt1 - centerPt;
            Vector2 v2 = pt2 - centerPt;
            Vector2 baseVec = new Vector2(1, 0);
            float lAngle = VirtualCCHelper.AngleBetween(baseVec, v1);
            float rAngle = VirtualCCHelper.AngleBetween(baseVec, v2);
            // The outer span is the plain absolute difference, so this builder has no wrap-around
            // branch for arcs higher than a half circle.
            float ada = Math.Abs(lAngle - rAngle);
            float stepAngle = ada / segments;

            Vector2 inPt1 = Vector2.zero, inPt2 = Vector2.zero;
            // The inner ends lie on the vertical line one bar width in from the left end (x =
            // -halfLength + width, y from 100 to -100). Example: radius 1.15 about (0, -0.75)
            // meets x = -0.9 at y ≈ -0.034 and y ≈ -1.466.
            VirtualCCHelper.LineInterCircle(new Vector2(-halfLengthM + _barWidthM, 100),
                                                                    new Vector2(-halfLengthM + _barWidthM, -100),
                                                                     centerPt, inRadius * inRadius, ref inPt1, ref inPt2);
            // Keeps the higher crossing in inPt1, which is the one on the arc itself. In the
            // example that is (-0.9, -0.034).
            if (inPt2.y > inPt1.y) {
                Vector2 tempPt = inPt1;
                inPt1 = inPt2;
                inPt2 = tempPt;
            }

            leftInPt = inPt1;
            // The right inner end is the x-mirror of the left one, e.g. (0.9, -0.034).
            rightInPt = new Vector2(-inPt1.x, inPt1.y);

            Vector2 inV1 = inPt1 - centerPt;
            Vector2 inV2 = new Vector2(-inPt1.x, inPt1.y) - centerPt;
            float inLAngle = VirtualCCHelper.AngleBetween(baseVec, inV1);
            float inRAngle = VirtualCCHelper.AngleBetween(baseVec, inV2);
            // The inner span runs between the two mirrored inner ends, so it is narrower than the
            // outer span, and its 40 steps are smaller than the outer ones.
            float inAda = Math.Abs(inLAngle - inRAngle);
            float inStepAngle = inAda / segments;

            int index = 0;
            // Outer points start from rAngle and inner points from inRAngle. With i counting down,
            // both sweeps begin at their left ends, so quad 0 meets the vertical cut on the left.
            for (int i = segments; i > 0; i--) {
                float a21 = VirtualCCHelper.ConvertDegreesToRadians(rAngle + i * stepAngle);
                float a22 = VirtualCCHelper.ConvertDegreesToRadians(rAngle + (i - 1) * stepAngle);
                Vector2 v12 = new Vector2((float)(outRadius * Math.Cos(a21)), (float)(outRadius * Math.Sin(a21)));
                Vector2 v22 = new Vector2((float)(outRadius * Math.Cos(a22)), (float)(outRadius * Math.Sin(a22)));

                float a31 = VirtualCCHelper.ConvertDegreesToRadians(inRAngle + i * inStepAngle);
                float a32 = VirtualCCHelper.ConvertDegreesToRadians(inRAngle + (i - 1) * inStepAngle);
                Vector2 v11 = new Vector2((float)(inRadius * Math.Cos(a31)), (float)(inRadius * Math.Sin(a31)));
                Vector2 v21 = new Vector2((float)(inRadius * Math.Cos(a32)), (float)(inRadius * Math.Sin(a32)));

                _vertices[index++] = v11 + centerPt;
                _vertices[index++] = v12 + centerPt;
                _vertices[index++] = v21 + centerPt;
                _vertices[index++] = v22 + centerPt;
            }

            //顶点创建
            int lineVertNum = 2 * segments + 2 + 1;
            LineVertices = new Vector3[lineVertNum];
            index = 0;
            LineVertices[index++] = _vertices[0];
            for (int i = 0, j = 0; i < segments; i++) {
                LineVertices[index++] = _vertices[j + 1];
                if (i == segments - 1) {
                    LineVertices[index++] = _vertices[j + 3];
                    LineVertices[index++] = _vertices[j + 2];
                }
                j += 4;
            }
            for (int i = segments - 1, j = _vertices.Length - 4; i >= 0; i--, j -= 4) {
                LineVertices[index++] = _vertices[j];
            }

            //创建多边形
            Vector2 leftPt = pt1;
            Vector2 leftRightPt1 = Vector2.zero; Vector2 leftRightPt2 = Vector2.zero;
            VirtualCCHelper.LineInterCircle(pt1, centerPt, centerPt, inRadius * inRadius,
                ref leftRightPt1, ref leftRightPt2);

            int uvIndex = 0;
            int kIndex = 0;
            // Arc-length v and inner/outer u, as in the horizontal builder. The inner v values
            // start above 0 because the inner ends are cut one bar width in from the ends.
            for (int i = 0; i < segments; i++) {
                Vector2 leftDirection = leftPt - arcCenterPt;
                float region1Angle1Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex].x, _vertices[kIndex].y) - arcCenterPt, leftDirection));
                float region1Angle2Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 1].x, _vertices[kIndex + 1].y) - arcCenterPt, leftDirection));
                float region1Angle3Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 2].x, _vertices[kIndex + 2].y) - arcCenterPt, leftDirection));
                float region1Angle4Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 3].x, _vertices[kIndex + 3].y) - arcCenterPt, leftDirection));

                _uvs[uvIndex] = new Vector2(1.0f, region1Angle1Value);
                _uvs[uvIndex + 1] = new Vector2(0.0f, region1Angle2Value);
                _uvs[uvIndex + 2] = new Vector2(1.0f, region1Angle3Value);
                _uvs[uvIndex + 3] = new Vector2(0.0f, region1Angle4Value);
                uvIndex += 4;
                kIndex += 4;
            }
        }

        //框架弧形梁
        private void CalVerticesFrameArc(int segments) {
            if (_vertices == null) {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }

            // Frame variant: the inner edge stops at the horizontal line y = bar width instead of
            // at the chord, so the bar's ends are cut level with a frame of the same width.
            profileLengthLeft = 2 * HalfLengthM;
            float barWidth = _barWidthM;
            float halfBarWidth = barWidth * 0.5f;
            float halfLengthM = HalfLengthM;
            Vector2 pt1 = new Vector2(-halfLengthM, 0);
            Vector2 pt2 = new Vector2(halfLengthM, 0);

            Vector2 pt3 = new Vector2(0, _arcHeightM);
            Vector2 centerPt = VirtualCCHelper.GetArcCenterPt(pt1, pt3, pt2);

            arcCenterPt = centerPt;
            outRadius = Vector2.Distance(centerPt, pt3);
            inRadius = outRadius - barWidth;

            // Upper branch (arc no higher than a half circle), with the same angle set-up as the
            // horizontal builder.
            if (pt1.y >= centerPt.y) {
                Vector2 v1 = pt1 - centerPt;
                Vector2 v2 = pt2 - centerPt;
                Vector2 baseVec = new Vector2(1, 0);
                float lAngle = VirtualCCHelper.AngleBetween(baseVec, v1);
                float rAngle = VirtualCCHelper.AngleBetween(baseVec, v2);
                float ada = Math.Abs(lAngle - rAngle);
                float stepAngle = ada / segments;
                Vector2 inPt1 = Vector2.zero, inPt2 = Vector2.zero;
                // Both ends of the cutting line use the bar width as y, so the line is horizontal
                // at y = width. Example: inner radius 1.15 about (0, -0.75) meets y = 0.1 at x ≈
                // ±0.775.
                VirtualCCHelper.LineInterCircle(new Vector2(-100, barWidth),
                                                                       new Vector2(100, _barWidthM),
                                                                        centerPt, inRadius * inRadius, ref inPt1, ref inPt2);
                // Sorts the crossings by x so the left one becomes leftInPt, e.g. (-0.775, 0.1),
                // and the right one becomes rightInPt.
                if (inPt1.x > inPt2.x) {
                    Vector2 tempPt = inPt1;
                    inPt1 = inPt2;
                    inPt2 = tempPt;
                }

                leftInPt = inPt1;
                rightInPt = inPt2;

                Vector2 inV1 = inPt1 - centerPt;
                // The right inner end is again taken as the x-mirror of inPt1, matching inPt2
                // whenever the arc is symmetric about the y axis.
                Vector2 inV2 = new Vector2(-inPt1.x, inPt1.y) - centerPt;
                float inLAngle = VirtualCCHelper.AngleBetween(baseVec, inV1);
                float inRAngle = VirtualCCHelper.AngleBetween(baseVec, inV2);
                float inAda = Math.Abs(inLAngle - inRAngle);
                float inStepAngle = inAda / segments;

                int index = 0;
                // The outer edge spans the full chord ends, and the inner edge spans the two cut
                // points. Each gets its own 40-step angle range, and both start at the left end.
                for (int i = segments; i > 0; i--) {
                    float a21 = VirtualCCHelper.ConvertDegreesToRadians(rAngle + i * stepAngle);
                    float a22 = VirtualCCHelper.ConvertDegreesToRadians(rAngle + (i - 1) * stepAngle);
                    Vector2 v12 = new Vector2((float)(outRadius * Math.Cos(a21)), (float)(outRadius * Math.Sin(a21)));
                    Vector2 v22 = new Vector2((float)(outRadius * Math.Cos(a22)), (float)(outRadius * Math.Sin(a22)));

                    float a31 = VirtualCCHelper.ConvertDegreesToRadians(inRAngle + i * inStepAngle);
                    float a32 = VirtualCCHelper.ConvertDegreesToRadians(inRAngle + (i - 1) * inStepAngle);
                    Vector2 v11 = new Vector2((float)(inRadius * Math.Cos(a31)), (float)(inRadius * Math.Sin(a31)));
                    Vector2 v21 = new Vector2((float)(inRadius * Math.Cos(a32)), (float)(inRadius * Math.Sin(a32)));

                    _vertices[index++] = v11 + centerPt;
                    _vertices[index++] = v12 + centerPt;
                    _vertices[index++] = v21 + centerPt;
                    _vertices[index++] = v22 + centerPt;
                }

                //顶点创建
                int lineVertNum = 2 * segments + 2 + 1;
                LineVertices = new Vector3[lineVertNum];
                index = 0;
                LineVertices[index++] = _vertices[0];
                for (int i = 0, j = 0; i < segments; i++) {
                    LineVertices[index++] = _vertices[j + 1];
                    if (i == segments - 1) {
                        LineVertices[index++] = _vertices[j + 3];
                        LineVertices[index++] = _vertices[j + 2];
                    }
                    j += 4;
                }
                for (int i = segments - 1, j = _vertices.Length - 4; i >= 0; i--, j -= 4) {
                    LineVertices[index++] = _vertices[j];
                }

                //创建多边形
                Vector2 leftPt = pt1;
                Vector2 leftRightPt1 = Vector2.zero, leftRightPt2 = Vector2.zero;
                VirtualCCHelper.LineInterCircle(pt1, centerPt, centerPt, inRadius * inRadius,
                    ref leftRightPt1, ref leftRightPt2);

                int uvIndex = 0;
                int kIndex = 0;
                // Same arc-length UV scheme as the other 2D builders, measured from the left outer
                // end pt1.
                for (int i = 0; i < segments; i++) {
                    Vector2 leftDirection = leftPt - arcCenterPt;
                    float region1Angle1Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex].x, _vertices[kIndex].y) - arcCenterPt, leftDirection));
                    float region1Angle2Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 1].x, _vertices[kIndex + 1].y) - arcCenterPt, leftDirection));
                    float region1Angle3Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 2].x, _vertices[kIndex + 2].y) - arcCenterPt, leftDirection));
                    float region1Angle4Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 3].x, _vertices[kIndex + 3].y) - arcCenterPt, leftDirection));

                    _uvs[uvIndex] = new Vector2(1.0f, region1Angle1Value);
                    _uvs[uvIndex + 1] = new Vector2(0.0f, region1Angle2Value);
                    _uvs[uvIndex + 2] = new Vector2(1.0f, region1Angle3Value);
                    _uvs[uvIndex + 3] = new Vector2(0.0f, region1Angle4Value);
                    uvIndex += 4;
                    kIndex += 4;
                }
            } else {//下弧形梁
                // Lower branch for arcs higher than a half circle: angles are wrapped into 0–360
                // and the long way round is swept, as in the horizontal builder.
                Vector2 v1 = pt1 - centerPt;
                Vector2 v2 = pt2 - centerPt;
                Vector2 baseVec = new Vector2(1, 0);
                float a1 = VirtualCCHelper.AngleBetween(baseVec, v1);
                float a2 = VirtualCCHelper.AngleBetween(baseVec, v2);
                if (a1 < 0) {
                    a1 += 360;
                }
                if (a2 < 0) {
                    a2 += 360;
                }
                float ada = 360 - Math.Abs(a1 - a2);
                float stepAngle = ada / segments;
                Vector2 cpt1 = Vector2.zero, cpt2 = Vector2.zero;
                // Unlike the horizontal lower branch, the cut is at y = bar width, not at the
                // chord, and the sorted crossings are stored as leftInPt and rightInPt.
                VirtualCCHelper.LineInterCircle(new Vector2(-100, barWidth),
                                                                      new Vector2(100, _barWidthM),
                                                                       centerPt, inRadius * inRadius,
                                                                        ref cpt1, ref cpt2);
                if (cpt1.x > cpt2.x) {
                    Vector2 tempPt = cpt1;
                    cpt1 = cpt2;
                    cpt2 = tempPt;
                }

                leftInPt = cpt1;
                rightInPt = cpt2;

                // The inner sweep starts at the mirror of the left crossing and covers 360 minus
                // the plain difference, so it follows the long inner arc above the cut.
                Vector2 v3 = cpt1 - centerPt;
                Vector2 v4 = new Vector2(-cpt1.x, cpt1.y) - centerPt;
                float a3 = VirtualCCHelper.AngleBetween(baseVec, v3);
                float a4 = VirtualCCHelper.AngleBetween(baseVec, v4);
                if (a3 < 0) {
                    a3 += 360;
                }
                if (a4 < 0) {
                    a4 += 360;
                }
                float ada2 = 360 - Math.Abs(a3 - a4);
                float stepAngle2 = ada2 / segments;

                int index = 0;
                // Outer and inner points follow their own wrapped ranges, and quad 0 is at the
                // left end, as in the other builders.
                for (int i = segments; i > 0; i--) {
                    float a21 = VirtualCCHelper.ConvertDegreesToRadians(a2 + i * stepAngle);
                    float a22 = VirtualCCHelper.ConvertDegreesToRadians(a2 + (i - 1) * stepAngle);
                    Vector2 v12 = new Vector2((float)(outRadius * Math.Cos(a21)), (float)(outRadius * Math.Sin(a21)));
                    Vector2 v22 = new Vector2((float)(outRadius * Math.Cos(a22)), (float)(outRadius * Math.Sin(a22)));

                    float a31 = VirtualCCHelper.ConvertDegreesToRadians(a4 + i * stepAngle2);
                    float a32 = VirtualCCHelper.ConvertDegreesToRadians(a4 + (i - 1) * stepAngle2);
                    Vector2 v11 = new Vector2((float)(inRadius * Math.Cos(a31)), (float)(inRadius * Math.Sin(a31)));
                    Vector2 v21 = new Vector2((float)(inRadius * Math.Cos(a32)), (float)(inRadius * Math.Sin(a32)));

                    _vertices[index++] = v11 + centerPt;
                    _vertices[index++] = v12 + centerPt;
                    _vertices[index++] = v21 + centerPt;
                    _vertices[index++] = v22 + centerPt;
                }

                //顶点创建
                int lineVertNum = 2 * segments + 2 + 1;
                LineVertices = new Vector3[lineVertNum];
                index = 0;
                LineVertices[index++] = _vertices[0];
                for (int i = 0, j = 0; i < segments; i++) {
                    LineVertices[index++] = _vertices[j + 1];
                    if (i == segments - 1) {
                        LineVertices[index++] = _vertices[j + 3];
                        LineVertices[index++] = _vertices[j + 2];
                    }
                    j += 4;
                }
                for (int i = segments - 1, j = _vertices.Length - 4; i >= 0; i--, j -= 4) {
                    LineVertices[index++] = _vertices[j];
                }

                //创建多边形
                Vector2 leftPt = pt1;
                Vector2 leftRightPt1 = Vector2.zero, leftRightPt2 = Vector2.zero;
                VirtualCCHelper.LineInterCircle(pt1, centerPt, centerPt, inRadius * inRadius,
                    ref leftRightPt1, ref leftRightPt2);

                int uvIndex = 0;
                int kIndex = 0;
                // Same arc-length v and inner/outer u as the upper branch.
                for (int i = 0; i < segments; i++) {
                    Vector2 leftDirection = leftPt - arcCenterPt;
                    float region1Angle1Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex].x, _vertices[kIndex].y) - arcCenterPt, leftDirection));
                    float region1Angle2Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 1].x, _vertices[kIndex + 1].y) - arcCenterPt, leftDirection));
                    float region1Angle3Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 2].x, _vertices[kIndex + 2].y) - arcCenterPt, leftDirection));
                    float region1Angle4Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 3].x, _vertices[kIndex + 3].y) - arcCenterPt, leftDirection));

                    _uvs[uvIndex] = new Vector2(1.0f, region1Angle1Value);
                    _uvs[uvIndex + 1] = new Vector2(0.0f, region1Angle2Value);
                    _uvs[uvIndex + 2] = new Vector2(1.0f, region1Angle3Value);
                    _uvs[uvIndex + 3] = new Vector2(0.0f, region1Angle4Value);
                    uvIndex += 4;
                    kIndex += 4;
                }
            }
        }

        //非规则弧形梁
        private void CalVerticesFrameUC(int segments) {
            if (_vertices == null) {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }

            // Irregular bar: the ends are the real P1M and P2M rather than a symmetric chord, and
            // the inner edge ends on lines set by the end offsets.
            profileLengthLeft = 2 * HalfLengthM;
            float barWidth = _barWidthM;
            float halfBarWidth = barWidth * 0.5f;

            // End points relative to CenterPtM, so the arc center and vertices end up in the same
            // local frame as the other builders.
            Vector2 pt1 = P1M - CenterPtM;
            Vector2 pt2 = P2M - CenterPtM;

            // Both points of each pair start at the offset end point; the branches below spread
            // them into a full horizontal or vertical line through it.
            Vector2 p1d1 = pt1 + p1Offset;
            Vector2 p1d2 = pt1 + p1Offset;
            Vector2 p2d1 = pt2 + p2Offset;
            Vector2 p2d2 = pt2 + p2Offset;

            // A zero x offset at the first end and a zero y offset at the second give a horizontal
            // line through the first offset point and a vertical line through the second. With the
            // default zero offsets this branch runs: horizontal through pt1 and vertical through
            // pt2.
            if (Math.Abs(p1Offset.x) < VirtualCCHelper.FloatEpsilon &&
                Math.Abs(p2Offset.y) < VirtualCCHelper.FloatEpsilon) {
                p1d1 = new Vector2(-100, p1d1.y);
                p1d2 = new Vector2(100, p1d1.y);
                p2d1 = new Vector2(p2d1.x, -100);
                p2d2 = new Vector2(p2d1.x, 100);
            } else if (Math.Abs(p1Offset.y) < VirtualCCHelper.FloatEpsilon &&
                Math.Abs(p2Offset.x) < VirtualCCHelper.FloatEpsilon) {
                p1d1 = new Vector2(p1d1.x, -100);
                p1d2 = new Vector2(p1d1.x, 100);
                p2d1 = new Vector2(-100, p2d1.y);
                p2d2 = new Vector2(100, p2d1.y);
            }
            // pt3 comes from GetLineUpPt with the chord midpoint and ArcHeightM. It is then used
            // as the apex: the center is fitted through pt1, pt3 and pt2, and the outer radius is
            // its distance to pt3.
            Vector2 pt3 = VirtualCCHelper.GetLineUpPt(pt1, pt2, (pt1 + pt2) * 0.5f, ArcHeightM);
            Vector2 centerPt = VirtualCCHelper.GetArcCenterPt(pt1, pt3, pt2);
            arcCenterPt = centerPt;
            outRadius = Vector2.Distance(arcCenterPt, pt3);
            inRadius = outRadius - barWidth;

            Vector2 pt1v1 = pt1 - arcCenterPt;
            Vector2 pt2v1 = pt2 - arcCenterPt;
            Vector2 baseVec = new Vector2(1, 0);
            // The outer angles are measured from the fitted center to the real end points. Their
            // plain difference is the outer span, so this builder also has no wrap-around branch.
            float a1 = VirtualCCHelper.AngleBetween(baseVec, pt1v1);
            float a2 = VirtualCCHelper.AngleBetween(baseVec, pt2v1);
            float ada = Math.Abs(a1 - a2);
            float stepAngle = ada / segments;

            Vector2 pt11 = Vector2.zero;
            Vector2 pt12 = Vector2.zero;
            // Each end line can cross the inner circle twice. Both crossings are collected so the
            // one on the arc side can be chosen next.
            VirtualCCHelper.LineInterCircle(p1d1, p1d2,
                arcCenterPt, inRadius * inRadius,
                ref pt11, ref pt12);
            Vector2 pt21 = Vector2.zero;
            Vector2 pt22 = Vector2.zero;
            VirtualCCHelper.LineInterCircle(p2d1, p2d2,
                arcCenterPt, inRadius * inRadius,
                ref pt21, ref pt22);

            // The crossing nearer the apex is the one on the visible arc; the other lies on the
            // far side of the circle.
            Vector2 iPt1 = Vector2.Distance(pt11, pt3) < Vector2.Distance(pt12, pt3) ? pt11 : pt12;
            Vector2 iPt2 = Vector2.Distance(pt21, pt3) < Vector2.Distance(pt22, pt3) ? pt21 : pt22;

            Vector2 iPt1vc = iPt1 - arcCenterPt;
            Vector2 iPt2vc = iPt2 - arcCenterPt;
            float angleOR = VirtualCCHelper.AngleBetween(baseVec, iPt1vc);
            float angleOL = VirtualCCHelper.AngleBetween(baseVec, iPt2vc);
            // When the first inner point is below +x and the second above it, the first angle is
            // passed through CalAngle before the span is taken. The inner sweep then starts from
            // angleOL with its own step size.
            if (angleOR < 0 && angleOL > 0) {
                angleOR = VirtualCCHelper.CalAngle(angleOR);
            }
            float ada2 = Math.Abs(angleOR - angleOL);
            float stepAngle2 = ada2 / segments;

            // Records the local end points that LeftOutPt and RightOutPt turn into world points.
            LeftOutPtLocal = pt1;
            LeftInPtLocal = iPt1;
            RightOutPtLocal = pt2;
            RightInPtLocal = iPt2;

            int index = 0;
            // The outer sweep starts at a2 + span and ends at a2, the angle of pt2. The inner
            // sweep runs from angleOL + span2 down to angleOL over the same 40 steps, and each
            // quad pairs the i-th outer and inner steps.
            for (int i = segments; i > 0; i--) {
                float a21 = VirtualCCHelper.ConvertDegreesToRadians(a2 + i * stepAngle);
                float a22 = VirtualCCHelper.ConvertDegreesToRadians(a2 + (i - 1) * stepAngle);
                Vector2 v12 = new Vector2((float)(outRadius * Math.Cos(a21)), (float)(outRadius * Math.Sin(a21)));
                Vector2 v22 = new Vector2((float)(outRadius * Math.Cos(a22)), (float)(outRadius * Math.Sin(a22)));

                float a31 = VirtualCCHelper.ConvertDegreesToRadians(angleOL + i * stepAngle2);
                float a32 = VirtualCCHelper.ConvertDegreesToRadians(angleOL + (i - 1) * stepAngle2);
                Vector2 v11 = new Vector2((float)(inRadius * Math.Cos(a31)), (float)(inRadius * Math.Sin(a31)));
                Vector2 v21 = new Vector2((float)(inRadius * Math.Cos(a32)), (float)(inRadius * Math.Sin(a32)));

                _vertices[index++] = v11 + arcCenterPt;
                _vertices[index++] = v12 + arcCenterPt;
                _vertices[index++] = v21 + arcCenterPt;
                _vertices[index++] = v22 + arcCenterPt;
            }

            //顶点创建
            int lineVertNum = 2 * segments + 2 + 1;
            LineVertices = new Vector3[lineVertNum];
            index = 0;
            LineVertices[index++] = _vertices[0];
            for (int i = 0, j = 0; i < segments; i++) {
                LineVertices[index++] = _vertices[j + 1];
                if (i == segments - 1) {
                    LineVertices[index++] = _vertices[j + 3];
                    LineVertices[index++] = _vertices[j + 2];
                }
                j += 4;
            }
            for (int i = segments - 1, j = _vertices.Length - 4; i >= 0; i--, j -= 4) {
                LineVertices[index++] = _vertices[j];
            }

            //创建多边形
            Vector2 leftPt = pt1;
            Vector2 leftRightPt1 = Vector2.zero;
            Vector2 leftRightPt2 = Vector2.zero;
            VirtualCCHelper.LineInterCircle(pt1, centerPt, centerPt,
                inRadius * inRadius,
                ref leftRightPt1, ref leftRightPt2);

            int uvIndex = 0;
            int kIndex = 0;
            // v is measured from the direction of pt1, the first end, using the same arc-length
            // scheme as the symmetric builders.
            for (int i = 0; i < segments; i++) {
                Vector2 leftDirection = leftPt - arcCenterPt;
                float region1Angle1Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex].x, _vertices[kIndex].y) - arcCenterPt, leftDirection));
                float region1Angle2Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 1].x, _vertices[kIndex + 1].y) - arcCenterPt, leftDirection));
                float region1Angle3Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 2].x, _vertices[kIndex + 2].y) - arcCenterPt, leftDirection));
                float region1Angle4Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 3].x, _vertices[kIndex + 3].y) - arcCenterPt, leftDirection));

                _uvs[uvIndex] = new Vector2(1.0f, region1Angle1Value);
                _uvs[uvIndex + 1] = new Vector2(0.0f, region1Angle2Value);
                _uvs[uvIndex + 2] = new Vector2(1.0f, region1Angle3Value);
                _uvs[uvIndex + 3] = new Vector2(0.0f, region1Angle4Value);
                uvIndex += 4;
                kIndex += 4;
            }
        }

        //3D计算
        private void Cal3D(int segments) {
            // 3D dispatcher. There is no FrameUC case, which is why CalVertices3D returns early
            // for that type.
            if (arcBarType == ArcBarType.Horizental) {
                CalVerticesH3D(segments);
            } else if (arcBarType == ArcBarType.Vertical) {
                CalVerticesV3D(segments);
            } else if (arcBarType == ArcBarType.FrameArc) {
                CalVerticesFrameArc3D(segments);
            }
        }

        private void CalVerticesH3D(int segments) {
            if (_vertices == null) {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }

            // Same center and radius fit as CalVerticesH, but each segment becomes a 24-vertex
            // block extruded along z.
            float barWidth = _barWidthM;
            float halfBarWidth = barWidth * 0.5f;
            float halfLengthM = HalfLengthM;
            Vector2 pt1 = new Vector2(-halfLengthM, 0);
            Vector2 pt2 = new Vector2(halfLengthM, 0);
            Vector2 pt3 = new Vector2(0, _arcHeightM);
            Vector2 centerPt = VirtualCCHelper.GetArcCenterPt(pt1, pt3, pt2);

            arcCenterPt = centerPt;
            Debug.Log("centerPt:" + centerPt);
            outRadius = Vector2.Distance(centerPt, pt3);
            inRadius = outRadius - barWidth;

            Vector2 v1 = pt1 - centerPt;
            Vector2 v2 = pt2 - centerPt;
            Vector2 baseVec = new Vector2(1, 0);
            float a1 = VirtualCCHelper.AngleBetween(baseVec, v1);
            float a2 = VirtualCCHelper.AngleBetween(baseVec, v2);
            float ada = Math.Abs(a1 - a2);
            float stepAngle = ada / segments;
            int index = 0;
            // Half of the extrusion depth: each block's back face lies at zPos - halfFL and its
            // front face at zPos + halfFL.
            float halfFL = HalfZLength;
            // Sweep order matches CalVerticesH: the block for i = segments sits at the left end.
            // This builder has only the upper-arc sweep, with no branch for arcs higher than a
            // half circle.
            for (int i = segments; i > 0; i--) {
                float a21 = VirtualCCHelper.ConvertDegreesToRadians(a2 + i * stepAngle);
                float a22 = VirtualCCHelper.ConvertDegreesToRadians(a2 + (i - 1) * stepAngle);
                Vector2 v11 = new Vector2((float)(inRadius * Math.Cos(a21)), (float)(inRadius * Math.Sin(a21)));
                Vector2 v12 = new Vector2((float)(outRadius * Math.Cos(a21)), (float)(outRadius * Math.Sin(a21)));
                Vector2 v21 = new Vector2((float)(inRadius * Math.Cos(a22)), (float)(inRadius * Math.Sin(a22)));
                Vector2 v22 = new Vector2((float)(outRadius * Math.Cos(a22)), (float)(outRadius * Math.Sin(a22)));
                Vector2[] positions = new Vector2[4];
                positions[0] = v11 + centerPt;
                positions[1] = v12 + centerPt;
                positions[2] = v21 + centerPt;
                positions[3] = v22 + centerPt;
                // Back face (0–3), in the inner-start, outer-start, inner-end, outer-end order
                // that the shared triangle pattern expects.
                _vertices[index] = new Vector3(positions[0].x, positions[0].y, zPos - halfFL);
                _vertices[index + 1] = new Vector3(positions[1].x, positions[1].y, zPos - halfFL);
                _vertices[index + 2] = new Vector3(positions[2].x, positions[2].y, zPos - halfFL);
                _vertices[index + 3] = new Vector3(positions[3].x, positions[3].y, zPos - halfFL);

                // Front face (4–7) lists end before start, so the same (v, v+1, v+2)/(v+3, v+2,
                // v+1) pattern winds the other way and faces forward.
                _vertices[index + 4] = new Vector3(positions[2].x, positions[2].y, zPos + halfFL);
                _vertices[index + 5] = new Vector3(positions[3].x, positions[3].y, zPos + halfFL);
                _vertices[index + 6] = new Vector3(positions[0].x, positions[0].y, zPos + halfFL);
                _vertices[index + 7] = new Vector3(positions[1].x, positions[1].y, zPos + halfFL);

                // The side faces are built by copying earlier corners. Vertices 8–11 take 6, 7, 0,
                // 1 (the start edge, front then back), and 12–15 take 2, 3, 4, 5 (the end edge,
                // back then front).
                _vertices[index + 8] = _vertices[index + 6];
                _vertices[index + 9] = _vertices[index + 7];
                _vertices[index + 10] = _vertices[index];
                _vertices[index + 11] = _vertices[index + 1];
                _vertices[index + 12] = _vertices[index + 2];
                _vertices[index + 13] = _vertices[index + 3];
                _vertices[index + 14] = _vertices[index + 4];
                _vertices[index + 15] = _vertices[index + 5];

                // Vertices 16–19 take 1, 7, 3, 5, the outer surface from back to front. Vertices
                // 20–23 take 2, 4, 0, 6, the inner surface. Each group of four becomes one quad in
                // the triangle list.
                _vertices[index + 16] = _vertices[index + 1];
                _vertices[index + 17] = _vertices[index + 7];
                _vertices[index + 18] = _vertices[index + 3];
                _vertices[index + 19] = _vertices[index + 5];
                _vertices[index + 20] = _vertices[index + 2];
                _vertices[index + 21] = _vertices[index + 4];
                _vertices[index + 22] = _vertices[index];
                _vertices[index + 23] = _vertices[index + 6];
                // Advances one full block. Forty blocks fill the 960-vertex array exactly.
                index += 24;
            }

            //修正内边缘顶点坐标
            Vector2 cutPt1 = Vector2.zero, cutPt2 = Vector2.zero;
            // The same chord crossings as the 2D snap. Here every vertex in each half is checked,
            // and x and y are replaced while z is kept, so both faces and the copied corners move
            // together.
            bool cutF = VirtualCCHelper.LineInterCircle(pt1, pt2, centerPt, inRadius * inRadius, ref cutPt1, ref cutPt2);
            for (int i = 0; i < (int)(_vertices.Length * 0.5f); i++) {
                // The small negative threshold keeps points sitting exactly on the chord from
                // being replaced by rounding noise.
                if (_vertices[i].y < -VirtualCCHelper.FloatEpsilon) {
                    _vertices[i] = new Vector3(cutPt1.x, cutPt1.y, _vertices[i].z);
                }
            }

            for (int i = (int)(_vertices.Length * 0.5f); i < _vertices.Length; i++) {
                if (_vertices[i].y < -VirtualCCHelper.FloatEpsilon) {
                    _vertices[i] = new Vector3(cutPt2.x, cutPt2.y, _vertices[i].z);
                }
            }

            //顶点创建
            int lineVertNum = 2 * segments + 2 + 1;
            LineVertices = new Vector3[lineVertNum];
            index = 0;
            LineVertices[index++] = _vertices[0];
            for (int i = 0, j = 0; i < segments; i++) {
                LineVertices[index++] = _vertices[j + 1];
                if (i == segments - 1) {
                    LineVertices[index++] = _vertices[j + 3];
                    LineVertices[index++] = _vertices[j + 2];
                }
                j += 24;
            }
            // Starts from the last block at length - 24 and walks back through the back-face inner
            // start points to close the loop at _vertices[0].
            for (int i = segments - 1, j = _vertices.Length - 24; i >= 0; i--, j -= 24) {
                LineVertices[index++] = _vertices[j];
            }

            //创建多边形
            Vector2 leftPt = pt1;
            Vector2 leftRightPt1 = Vector2.zero, leftRightPt2 = Vector2.zero;
            VirtualCCHelper.LineInterCircle(pt1, centerPt, centerPt, inRadius * inRadius,
                ref leftRightPt1, ref leftRightPt2);

            // v is computed from the four back-face corners by arc length, as in 2D, then reused
            // for every face of the block.
            int uvIndex = 0;
            int kIndex = 0;
            for (int i = 0; i < segments; i++) {
                Vector2 leftDirection = leftPt - arcCenterPt;
                float region1Angle1Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex].x, _vertices[kIndex].y) - arcCenterPt, leftDirection));
                float region1Angle2Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 1].x, _vertices[kIndex + 1].y) - arcCenterPt, leftDirection));
                float region1Angle3Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 2].x, _vertices[kIndex + 2].y) - arcCenterPt, leftDirection));
                float region1Angle4Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 3].x, _vertices[kIndex + 3].y) - arcCenterPt, leftDirection));

                _uvs[uvIndex] = new Vector2(1.0f, region1Angle1Value);
                _uvs[uvIndex + 1] = new Vector2(0.0f, region1Angle2Value);
                _uvs[uvIndex + 2] = new Vector2(1.0f, region1Angle3Value);
                _uvs[uvIndex + 3] = new Vector2(0.0f, region1Angle4Value);

                // The front face gets the same values in its swapped corner order, so matching
                // corners on the two faces share the same UV.
                _uvs[uvIndex + 4] = new Vector2(1.0f, region1Angle3Value);
                _uvs[uvIndex + 5] = new Vector2(0.0f, region1Angle4Value);
                _uvs[uvIndex + 6] = new Vector2(1.0f, region1Angle1Value);
                _uvs[uvIndex + 7] = new Vector2(0.0f, region1Angle2Value);

                // The side-face UVs copy the UVs of the corners they were cloned from, keeping
                // entries 8–15 consistent with the position copies.
                _uvs[uvIndex + 8] = _uvs[uvIndex + 6];
                _uvs[uvIndex + 9] = _uvs[uvIndex + 7];
                _uvs[uvIndex + 10] = _uvs[uvIndex];
                _uvs[uvIndex + 11] = _uvs[uvIndex + 1];
                _uvs[uvIndex + 12] = _uvs[uvIndex + 2];
                _uvs[uvIndex + 13] = _uvs[uvIndex + 3];
                _uvs[uvIndex + 14] = _uvs[uvIndex + 4];
                _uvs[uvIndex + 15] = _uvs[uvIndex + 5];

                // The outer and inner surfaces reuse the back-face pattern in their own slot
                // order. These values only line up with the corner meaning of entries 16–23 as far
                // as those corners repeat that pattern.
                _uvs[uvIndex + 16] = new Vector2(1.0f, region1Angle1Value);
                _uvs[uvIndex + 17] = new Vector2(0.0f, region1Angle2Value);
                _uvs[uvIndex + 18] = new Vector2(1.0f, region1Angle3Value);
                _uvs[uvIndex + 19] = new Vector2(0.0f, region1Angle4Value);

                _uvs[uvIndex + 20] = new Vector2(1.0f, region1Angle3Value);
                _uvs[uvIndex + 21] = new Vector2(0.0f, region1Angle4Value);
                _uvs[uvIndex + 22] = new Vector2(1.0f, region1Angle1Value);
                _uvs[uvIndex + 23] = new Vector2(0.0f, region1Angle2Value);
                kIndex += 24;
                uvIndex += 24;
            }
        }

        private void CalVerticesV3D(int segments) {
            if (_vertices == null) {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }

            // 3D form of CalVerticesV: the same vertical cut one bar width in from the ends,
            // extruded into 24-vertex blocks.
            float barWidth = _barWidthM;
            float halfBarWidth = barWidth * 0.5f;
            float halfLengthM = HalfLengthM;
            Vector2 pt1 = new Vector2(-halfLengthM, 0);
            Vector2 pt2 = new Vector2(halfLengthM, 0);

            Vector2 pt3 = new Vector2(0, _arcHeightM);
            Vector2 centerPt = VirtualCCHelper.GetArcCenterPt(pt1, pt3, pt2);

            arcCenterPt = centerPt;
            outRadius = Vector2.Distance(centerPt, pt3);
            inRadius = outRadius - barWidth;

            Vector2 v1 = pt1 - centerPt;
            Vector2 v2 = pt2 - centerPt;
            Vector2 baseVec = new Vector2(1, 0);
            float lAngle = VirtualCCHelper.AngleBetween(baseVec, v1);
            float rAngle = VirtualCCHelper.AngleBetween(baseVec, v2);
            float ada = Math.Abs(lAngle - rAngle);
            float stepAngle = ada / segments;

            Vector2 inPt1 = Vector2.zero, inPt2 = Vector2.zero;
            // Cuts the inner circle with x = -halfLength + width and keeps the upper crossing.
            // Example: half length 1, width 0.1 and arc height 0.5 give (-0.9, -0.034), and its
            // mirror (0.9, -0.034) is recorded as rightInPt.
            VirtualCCHelper.LineInterCircle(new Vector2(-halfLengthM + _barWidthM, 100),
                                                                    new Vector2(-halfLengthM + _barWidthM, -100),
                                                                     centerPt, inRadius * inRadius, ref inPt1, ref inPt2);
            if (inPt2.y > inPt1.y) {
                Vector2 tempPt = inPt1;
                inPt1 = inPt2;
                inPt2 = tempPt;
            }
            leftInPt = inPt1;
            rightInPt = new Vector2(-inPt1.x, inPt1.y);

            Vector2 inV1 = inPt1 - centerPt;
            Vector2 inV2 = new Vector2(-inPt1.x, inPt1.y) - centerPt;
            float inLAngle = VirtualCCHelper.AngleBetween(baseVec, inV1);
            float inRAngle = VirtualCCHelper.AngleBetween(baseVec, inV2);
            float inAda = Math.Abs(inLAngle - inRAngle);
            float inStepAngle = inAda / segments;
            // Half of the extrusion depth, read once before the loop and used for both faces.
            float halfFL = HalfZLength;

            int index = 0;
            // Outer and inner points use their separate angle ranges as in 2D. The block layout
            // (back, front, two side faces, outer, inner) is the same as in CalVerticesH3D.
            for (int i = segments; i > 0; i--) {
                float a21 = VirtualCCHelper.ConvertDegreesToRadians(rAngle + i * stepAngle);
                float a22 = VirtualCCHelper.ConvertDegreesToRadians(rAngle + (i - 1) * stepAngle);

                float a31 = VirtualCCHelper.ConvertDegreesToRadians(inRAngle + i * inStepAngle);
                float a32 = VirtualCCHelper.ConvertDegreesToRadians(inRAngle + (i - 1) * inStepAngle);
                Vector2 v11 = new Vector2((float)(inRadius * Math.Cos(a31)), (float)(inRadius * Math.Sin(a31)));
                Vector2 v12 = new Vector2((float)(outRadius * Math.Cos(a21)), (float)(outRadius * Math.Sin(a21)));
                Vector2 v21 = new Vector2((float)(inRadius * Math.Cos(a32)), (float)(inRadius * Math.Sin(a32)));
                Vector2 v22 = new Vector2((float)(outRadius * Math.Cos(a22)), (float)(outRadius * Math.Sin(a22)));

                Vector2[] positions = new Vector2[4];
                positions[0] = v11 + centerPt;
                positions[1] = v12 + centerPt;
                positions[2] = v21 + centerPt;
                positions[3] = v22 + centerPt;
                _vertices[index] = new Vector3(positions[0].x, positions[0].y, zPos - halfFL);
                _vertices[index + 1] = new Vector3(positions[1].x, positions[1].y, zPos - halfFL);
                _vertices[index + 2] = new Vector3(positions[2].x, positions[2].y, zPos - halfFL);
                _vertices[index + 3] = new Vector3(positions[3].x, positions[3].y, zPos - halfFL);

                _vertices[index + 4] = new Vector3(positions[2].x, positions[2].y, zPos + halfFL);
                _vertices[index + 5] = new Vector3(positions[3].x, positions[3].y, zPos + halfFL);
                _vertices[index + 6] = new Vector3(positions[0].x, positions[0].y, zPos + halfFL);
                _vertices[index + 7] = new Vector3(positions[1].x, positions[1].y, zPos + halfFL);

                _vertices[index + 8] = _vertices[index + 6];
                _vertices[index + 9] = _vertices[index + 7];
                _vertices[index + 10] = _vertices[index];
                _vertices[index + 11] = _vertices[index + 1];
                _vertices[index + 12] = _vertices[index + 2];
                _vertices[index + 13] = _vertices[index + 3];
                _vertices[index + 14] = _vertices[index + 4];
                _vertices[index + 15] = _vertices[index + 5];

                _vertices[index + 16] = _vertices[index + 1];
                _vertices[index + 17] = _vertices[index + 7];
                _vertices[index + 18] = _vertices[index + 3];
                _vertices[index + 19] = _vertices[index + 5];
                _vertices[index + 20] = _vertices[index + 2];
                _vertices[index + 21] = _vertices[index + 4];
                _vertices[index + 22] = _vertices[index];
                _vertices[index + 23] = _vertices[index + 6];
                index += 24;
            }

            //顶点创建
            int lineVertNum = 2 * segments + 2 + 1;
            LineVertices = new Vector3[lineVertNum];
            index = 0;
            LineVertices[index++] = _vertices[0];
            for (int i = 0, j = 0; i < segments; i++) {
                LineVertices[index++] = _vertices[j + 1];
                if (i == segments - 1) {
                    LineVertices[index++] = _vertices[j + 3];
                    LineVertices[index++] = _vertices[j + 2];
                }
                j += 24;
            }
            for (int i = segments - 1, j = _vertices.Length - 24; i >= 0; i--, j -= 24) {
                LineVertices[index++] = _vertices[j];
            }

            //创建多边形
            Vector2 leftPt = pt1;
            Vector2 leftRightPt1 = Vector2.zero; Vector2 leftRightPt2 = Vector2.zero;
            VirtualCCHelper.LineInterCircle(pt1, centerPt, centerPt, inRadius * inRadius,
                ref leftRightPt1, ref leftRightPt2);
            int uvIndex = 0;
            int kIndex = 0;
            // Same per-block UV scheme as CalVerticesH3D: arc length from the left end for v, 1 on
            // the inner edge and 0 on the outer edge for u.
            for (int i = 0; i < segments; i++) {
                Vector2 leftDirection = leftPt - arcCenterPt;
                float region1Angle1Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex].x, _vertices[kIndex].y) - arcCenterPt, leftDirection));
                float region1Angle2Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 1].x, _vertices[kIndex + 1].y) - arcCenterPt, leftDirection));
                float region1Angle3Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 2].x, _vertices[kIndex + 2].y) - arcCenterPt, leftDirection));
                float region1Angle4Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 3].x, _vertices[kIndex + 3].y) - arcCenterPt, leftDirection));

                _uvs[uvIndex] = new Vector2(1.0f, region1Angle1Value);
                _uvs[uvIndex + 1] = new Vector2(0.0f, region1Angle2Value);
                _uvs[uvIndex + 2] = new Vector2(1.0f, region1Angle3Value);
                _uvs[uvIndex + 3] = new Vector2(0.0f, region1Angle4Value);

                _uvs[uvIndex + 4] = new Vector2(1.0f, region1Angle3Value);
                _uvs[uvIndex + 5] = new Vector2(0.0f, region1Angle4Value);
                _uvs[uvIndex + 6] = new Vector2(1.0f, region1Angle1Value);
                _uvs[uvIndex + 7] = new Vector2(0.0f, region1Angle2Value);

                _uvs[uvIndex + 8] = _uvs[uvIndex + 6];
                _uvs[uvIndex + 9] = _uvs[uvIndex + 7];
                _uvs[uvIndex + 10] = _uvs[uvIndex];
                _uvs[uvIndex + 11] = _uvs[uvIndex + 1];
                _uvs[uvIndex + 12] = _uvs[uvIndex + 2];
                _uvs[uvIndex + 13] = _uvs[uvIndex + 3];
                _uvs[uvIndex + 14] = _uvs[uvIndex + 4];
                _uvs[uvIndex + 15] = _uvs[uvIndex + 5];

                _uvs[uvIndex + 16] = new Vector2(1.0f, region1Angle1Value);
                _uvs[uvIndex + 17] = new Vector2(0.0f, region1Angle2Value);
                _uvs[uvIndex + 18] = new Vector2(1.0f, region1Angle3Value);
                _uvs[uvIndex + 19] = new Vector2(0.0f, region1Angle4Value);

                _uvs[uvIndex + 20] = new Vector2(1.0f, region1Angle3Value);
                _uvs[uvIndex + 21] = new Vector2(0.0f, region1Angle4Value);
                _uvs[uvIndex + 22] = new Vector2(1.0f, region1Angle1Value);
                _uvs[uvIndex + 23] = new Vector2(0.0f, region1Angle2Value);
                kIndex += 24;
                uvIndex += 24;
            }
        }

        private void CalVerticesFrameArc3D(int segments) {
            if (_vertices == null) {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }

            // 3D form of CalVerticesFrameArc: the inner edge stops at y = bar width, with the same
            // upper and lower branches. It also resets the left profile length, which the other 3D
            // builders leave alone.
            profileLengthLeft = 2 * HalfLengthM;
            float barWidth = _barWidthM;
            float halfBarWidth = barWidth * 0.5f;
            float halfLengthM = HalfLengthM;
            Vector2 pt1 = new Vector2(-halfLengthM, 0);
            Vector2 pt2 = new Vector2(halfLengthM, 0);

            Vector2 pt3 = new Vector2(0, _arcHeightM);
            Vector2 centerPt = VirtualCCHelper.GetArcCenterPt(pt1, pt3, pt2);

            arcCenterPt = centerPt;
            outRadius = Vector2.Distance(centerPt, pt3);
            inRadius = outRadius - barWidth;
            float halfFL = HalfZLength;

            // The block index is shared by both branches. Each branch writes 40 blocks from index
            // 0 and resets index before tracing the outline.
            int index = 0;
            if (pt1.y >= centerPt.y) {
                Vector2 v1 = pt1 - centerPt;
                Vector2 v2 = pt2 - centerPt;
                Vector2 baseVec = new Vector2(1, 0);
                float lAngle = VirtualCCHelper.AngleBetween(baseVec, v1);
                float rAngle = VirtualCCHelper.AngleBetween(baseVec, v2);
                float ada = Math.Abs(lAngle - rAngle);
                float stepAngle = ada / segments;
                Vector2 inPt1 = Vector2.zero, inPt2 = Vector2.zero;
                // Crossings of y = bar width with the inner circle, sorted by x and stored as the
                // inner ends. Example: (-0.775, 0.1) and (0.775, 0.1) for half length 1, height
                // 0.5 and width 0.1.
                VirtualCCHelper.LineInterCircle(new Vector2(-100, barWidth),
                                                                       new Vector2(100, _barWidthM),
                                                                        centerPt, inRadius * inRadius, ref inPt1, ref inPt2);
                if (inPt1.x > inPt2.x) {
                    Vector2 tempPt = inPt1;
                    inPt1 = inPt2;
                    inPt2 = tempPt;
                }

                leftInPt = inPt1;
                rightInPt = inPt2;

                Vector2 inV1 = inPt1 - centerPt;
                Vector2 inV2 = new Vector2(-inPt1.x, inPt1.y) - centerPt;
                float inLAngle = VirtualCCHelper.AngleBetween(baseVec, inV1);
                float inRAngle = VirtualCCHelper.AngleBetween(baseVec, inV2);
                float inAda = Math.Abs(inLAngle - inRAngle);
                float inStepAngle = inAda / segments;


                // Same block construction as the other 3D builders, with separate outer and inner
                // angle ranges. Block 0 sits at the left end.
                for (int i = segments; i > 0; i--) {
                    float a21 = VirtualCCHelper.ConvertDegreesToRadians(rAngle + i * stepAngle);
                    float a22 = VirtualCCHelper.ConvertDegreesToRadians(rAngle + (i - 1) * stepAngle);

                    float a31 = VirtualCCHelper.ConvertDegreesToRadians(inRAngle + i * inStepAngle);
                    float a32 = VirtualCCHelper.ConvertDegreesToRadians(inRAngle + (i - 1) * inStepAngle);
                    Vector2 v11 = new Vector2((float)(inRadius * Math.Cos(a31)), (float)(inRadius * Math.Sin(a31)));
                    Vector2 v12 = new Vector2((float)(outRadius * Math.Cos(a21)), (float)(outRadius * Math.Sin(a21)));
                    Vector2 v21 = new Vector2((float)(inRadius * Math.Cos(a32)), (float)(inRadius * Math.Sin(a32)));
                    Vector2 v22 = new Vector2((float)(outRadius * Math.Cos(a22)), (float)(outRadius * Math.Sin(a22)));

                    Vector2[] positions = new Vector2[4];
                    positions[0] = v11 + centerPt;
                    positions[1] = v12 + centerPt;
                    positions[2] = v21 + centerPt;
                    positions[3] = v22 + centerPt;
                    _vertices[index] = new Vector3(positions[0].x, positions[0].y, zPos - halfFL);
                    _vertices[index + 1] = new Vector3(positions[1].x, positions[1].y, zPos - halfFL);
                    _vertices[index + 2] = new Vector3(positions[2].x, positions[2].y, zPos - halfFL);
                    _vertices[index + 3] = new Vector3(positions[3].x, positions[3].y, zPos - halfFL);

                    _vertices[index + 4] = new Vector3(positions[2].x, positions[2].y, zPos + halfFL);
                    _vertices[index + 5] = new Vector3(positions[3].x, positions[3].y, zPos + halfFL);
                    _vertices[index + 6] = new Vector3(positions[0].x, positions[0].y, zPos + halfFL);
                    _vertices[index + 7] = new Vector3(positions[1].x, positions[1].y, zPos + halfFL);

                    _vertices[index + 8] = _vertices[index + 6];
                    _vertices[index + 9] = _vertices[index + 7];
                    _vertices[index + 10] = _vertices[index];
                    _vertices[index + 11] = _vertices[index + 1];
                    _vertices[index + 12] = _vertices[index + 2];
                    _vertices[index + 13] = _vertices[index + 3];
                    _vertices[index + 14] = _vertices[index + 4];
                    _vertices[index + 15] = _vertices[index + 5];

                    _vertices[index + 16] = _vertices[index + 1];
                    _vertices[index + 17] = _vertices[index + 7];
                    _vertices[index + 18] = _vertices[index + 3];
                    _vertices[index + 19] = _vertices[index + 5];
                    _vertices[index + 20] = _vertices[index + 2];
                    _vertices[index + 21] = _vertices[index + 4];
                    _vertices[index + 22] = _vertices[index];
                    _vertices[index + 23] = _vertices[index + 6];
                    index += 24;
                }

                //顶点创建
                int lineVertNum = 2 * segments + 2 + 1;
                LineVertices = new Vector3[lineVertNum];
                index = 0;
                LineVertices[index++] = _vertices[0];
                for (int i = 0, j = 0; i < segments; i++) {
                    LineVertices[index++] = _vertices[j + 1];
                    if (i == segments - 1) {
                        LineVertices[index++] = _vertices[j + 3];
                        LineVertices[index++] = _vertices[j + 2];
                    }
                    j += 24;
                }
                for (int i = segments - 1, j = _vertices.Length - 24; i >= 0; i--, j -= 24) {
                    LineVertices[index++] = _vertices[j];
                }

                //创建多边形
                Vector2 leftPt = pt1;
                Vector2 leftRightPt1 = Vector2.zero, leftRightPt2 = Vector2.zero;
                VirtualCCHelper.LineInterCircle(pt1, centerPt, centerPt, inRadius * inRadius,
                    ref leftRightPt1, ref leftRightPt2);

                // Same per-block UV scheme as the other 3D builders.
                int uvIndex = 0;
                int kIndex = 0;
                for (int i = 0; i < segments; i++) {
                    Vector2 leftDirection = leftPt - arcCenterPt;
                    float region1Angle1Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex].x, _vertices[kIndex].y) - arcCenterPt, leftDirection));
                    float region1Angle2Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 1].x, _vertices[kIndex + 1].y) - arcCenterPt, leftDirection));
                    float region1Angle3Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 2].x, _vertices[kIndex + 2].y) - arcCenterPt, leftDirection));
                    float region1Angle4Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 3].x, _vertices[kIndex + 3].y) - arcCenterPt, leftDirection));

                    _uvs[uvIndex] = new Vector2(1.0f, region1Angle1Value);
                    _uvs[uvIndex + 1] = new Vector2(0.0f, region1Angle2Value);
                    _uvs[uvIndex + 2] = new Vector2(1.0f, region1Angle3Value);
                    _uvs[uvIndex + 3] = new Vector2(0.0f, region1Angle4Value);

                    _uvs[uvIndex + 4] = new Vector2(1.0f, region1Angle3Value);
                    _uvs[uvIndex + 5] = new Vector2(0.0f, region1Angle4Value);
                    _uvs[uvIndex + 6] = new Vector2(1.0f, region1Angle1Value);
                    _uvs[uvIndex + 7] = new Vector2(0.0f, region1Angle2Value);

                    _uvs[uvIndex + 8] = _uvs[uvIndex + 6];
                    _uvs[uvIndex + 9] = _uvs[uvIndex + 7];
                    _uvs[uvIndex + 10] = _uvs[uvIndex];
                    _uvs[uvIndex + 11] = _uvs[uvIndex + 1];
                    _uvs[uvIndex + 12] = _uvs[uvIndex + 2];
                    _uvs[uvIndex + 13] = _uvs[uvIndex + 3];
                    _uvs[uvIndex + 14] = _uvs[uvIndex + 4];
                    _uvs[uvIndex + 15] = _uvs[uvIndex + 5];

                    _uvs[uvIndex + 16] = new Vector2(1.0f, region1Angle1Value);
                    _uvs[uvIndex + 17] = new Vector2(0.0f, region1Angle2Value);
                    _uvs[uvIndex + 18] = new Vector2(1.0f, region1Angle3Value);
                    _uvs[uvIndex + 19] = new Vector2(0.0f, region1Angle4Value);

                    _uvs[uvIndex + 20] = new Vector2(1.0f, region1Angle3Value);
                    _uvs[uvIndex + 21] = new Vector2(0.0f, region1Angle4Value);
                    _uvs[uvIndex + 22] = new Vector2(1.0f, region1Angle1Value);
                    _uvs[uvIndex + 23] = new Vector2(0.0f, region1Angle2Value);
                    kIndex += 24;
                    uvIndex += 24;
                }
            } else {//下弧形梁
                // Lower branch: angles wrapped into 0–360, and both arcs swept the long way round,
                // as in the 2D FrameArc lower branch.
                Vector2 v1 = pt1 - centerPt;
                Vector2 v2 = pt2 - centerPt;
                Vector2 baseVec = new Vector2(1, 0);
                float a1 = VirtualCCHelper.AngleBetween(baseVec, v1);
                float a2 = VirtualCCHelper.AngleBetween(baseVec, v2);
                if (a1 < 0) {
                    a1 += 360;
                }
                if (a2 < 0) {
                    a2 += 360;
                }
                float ada = 360 - Math.Abs(a1 - a2);
                float stepAngle = ada / segments;
                Vector2 cpt1 = Vector2.zero, cpt2 = Vector2.zero;
                // The cut line is y = bar width. Its sorted crossings become the inner ends, and
                // the inner sweep starts at the mirror of the left one.
                VirtualCCHelper.LineInterCircle(new Vector2(-100, barWidth),
                                                                      new Vector2(100, _barWidthM),
                                                                       centerPt, inRadius * inRadius,
                                                                        ref cpt1, ref cpt2);
                if (cpt1.x > cpt2.x) {
                    Vector2 tempPt = cpt1;
                    cpt1 = cpt2;
                    cpt2 = tempPt;
                }

                leftInPt = cpt1;
                rightInPt = cpt2;

                Vector2 v3 = cpt1 - centerPt;
                Vector2 v4 = new Vector2(-cpt1.x, cpt1.y) - centerPt;
                float a3 = VirtualCCHelper.AngleBetween(baseVec, v3);
                float a4 = VirtualCCHelper.AngleBetween(baseVec, v4);
                if (a3 < 0) {
                    a3 += 360;
                }
                if (a4 < 0) {
                    a4 += 360;
                }
                float ada2 = 360 - Math.Abs(a3 - a4);
                float stepAngle2 = ada2 / segments;

                // Block construction matches the upper branch, using the wrapped outer (a2,
                // stepAngle) and inner (a4, stepAngle2) ranges.
                for (int i = segments; i > 0; i--) {
                    float a21 = VirtualCCHelper.ConvertDegreesToRadians(a2 + i * stepAngle);
                    float a22 = VirtualCCHelper.ConvertDegreesToRadians(a2 + (i - 1) * stepAngle);

                    float a31 = VirtualCCHelper.ConvertDegreesToRadians(a4 + i * stepAngle2);
                    float a32 = VirtualCCHelper.ConvertDegreesToRadians(a4 + (i - 1) * stepAngle2);
                    Vector2 v11 = new Vector2((float)(inRadius * Math.Cos(a31)), (float)(inRadius * Math.Sin(a31)));
                    Vector2 v12 = new Vector2((float)(outRadius * Math.Cos(a21)), (float)(outRadius * Math.Sin(a21)));
                    Vector2 v21 = new Vector2((float)(inRadius * Math.Cos(a32)), (float)(inRadius * Math.Sin(a32)));
                    Vector2 v22 = new Vector2((float)(outRadius * Math.Cos(a22)), (float)(outRadius * Math.Sin(a22)));

                    Vector2[] positions = new Vector2[4];
                    positions[0] = v11 + centerPt;
                    positions[1] = v12 + centerPt;
                    positions[2] = v21 + centerPt;
                    positions[3] = v22 + centerPt;
                    _vertices[index] = new Vector3(positions[0].x, positions[0].y, zPos - halfFL);
                    _vertices[index + 1] = new Vector3(positions[1].x, positions[1].y, zPos - halfFL);
                    _vertices[index + 2] = new Vector3(positions[2].x, positions[2].y, zPos - halfFL);
                    _vertices[index + 3] = new Vector3(positions[3].x, positions[3].y, zPos - halfFL);

                    _vertices[index + 4] = new Vector3(positions[2].x, positions[2].y, zPos + halfFL);
                    _vertices[index + 5] = new Vector3(positions[3].x, positions[3].y, zPos + halfFL);
                    _vertices[index + 6] = new Vector3(positions[0].x, positions[0].y, zPos + halfFL);
                    _vertices[index + 7] = new Vector3(positions[1].x, positions[1].y, zPos + halfFL);

                    _vertices[index + 8] = _vertices[index + 6];
                    _vertices[index + 9] = _vertices[index + 7];
                    _vertices[index + 10] = _vertices[index];
                    _vertices[index + 11] = _vertices[index + 1];
                    _vertices[index + 12] = _vertices[index + 2];
                    _vertices[index + 13] = _vertices[index + 3];
                    _vertices[index + 14] = _vertices[index + 4];
                    _vertices[index + 15] = _vertices[index + 5];

                    _vertices[index + 16] = _vertices[index + 1];
                    _vertices[index + 17] = _vertices[index + 7];
                    _vertices[index + 18] = _vertices[index + 3];
                    _vertices[index + 19] = _vertices[index + 5];
                    _vertices[index + 20] = _vertices[index + 2];
                    _vertices[index + 21] = _vertices[index + 4];
                    _vertices[index + 22] = _vertices[index];
                    _vertices[index + 23] = _vertices[index + 6];
                    index += 24;
                }

                //顶点创建
                int lineVertNum = 2 * segments + 2 + 1;
                LineVertices = new Vector3[lineVertNum];
                index = 0;
                LineVertices[index++] = _vertices[0];
                for (int i = 0, j = 0; i < segments; i++) {
                    LineVertices[index++] = _vertices[j + 1];
                    if (i == segments - 1) {
                        LineVertices[index++] = _vertices[j + 3];
                        LineVertices[index++] = _vertices[j + 2];
                    }
                    j += 24;
                }
                for (int i = segments - 1, j = _vertices.Length - 24; i >= 0; i--, j -= 24) {
                    LineVertices[index++] = _vertices[j];
                }

                //创建多边形
                Vector2 leftPt = pt1;
                Vector2 leftRightPt1 = Vector2.zero, leftRightPt2 = Vector2.zero;
                VirtualCCHelper.LineInterCircle(pt1, centerPt, centerPt, inRadius * inRadius,
                    ref leftRightPt1, ref leftRightPt2);

                int uvIndex = 0;
                int kIndex = 0;
                // Same UV scheme, with v growing along the long arc.
                for (int i = 0; i < segments; i++) {
                    Vector2 leftDirection = leftPt - arcCenterPt;
                    float region1Angle1Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex].x, _vertices[kIndex].y) - arcCenterPt, leftDirection));
                    float region1Angle2Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 1].x, _vertices[kIndex + 1].y) - arcCenterPt, leftDirection));
                    float region1Angle3Value = inRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 2].x, _vertices[kIndex + 2].y) - arcCenterPt, leftDirection));
                    float region1Angle4Value = outRadius * VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(_vertices[kIndex + 3].x, _vertices[kIndex + 3].y) - arcCenterPt, leftDirection));

                    _uvs[uvIndex] = new Vector2(1.0f, region1Angle1Value);
                    _uvs[uvIndex + 1] = new Vector2(0.0f, region1Angle2Value);
                    _uvs[uvIndex + 2] = new Vector2(1.0f, region1Angle3Value);
                    _uvs[uvIndex + 3] = new Vector2(0.0f, region1Angle4Value);

                    _uvs[uvIndex + 4] = new Vector2(1.0f, region1Angle3Value);
                    _uvs[uvIndex + 5] = new Vector2(0.0f, region1Angle4Value);
                    _uvs[uvIndex + 6] = new Vector2(1.0f, region1Angle1Value);
                    _uvs[uvIndex + 7] = new Vector2(0.0f, region1Angle2Value);

                    _uvs[uvIndex + 8] = _uvs[uvIndex + 6];
                    _uvs[uvIndex + 9] = _uvs[uvIndex + 7];
                    _uvs[uvIndex + 10] = _uvs[uvIndex];
                    _uvs[uvIndex + 11] = _uvs[uvIndex + 1];
                    _uvs[uvIndex + 12] = _uvs[uvIndex + 2];
                    _uvs[uvIndex + 13] = _uvs[uvIndex + 3];
                    _uvs[uvIndex + 14] = _uvs[uvIndex + 4];
                    _uvs[uvIndex + 15] = _uvs[uvIndex + 5];

                    _uvs[uvIndex + 16] = new Vector2(1.0f, region1Angle1Value);
                    _uvs[uvIndex + 17] = new Vector2(0.0f, region1Angle2Value);
                    _uvs[uvIndex + 18] = new Vector2(1.0f, region1Angle3Value);
                    _uvs[uvIndex + 19] = new Vector2(0.0f, region1Angle4Value);

                    _uvs[uvIndex + 20] = new Vector2(1.0f, region1Angle3Value);
                    _uvs[uvIndex + 21] = new Vector2(0.0f, region1Angle4Value);
                    _uvs[uvIndex + 22] = new Vector2(1.0f, region1Angle1Value);
                    _uvs[uvIndex + 23] = new Vector2(0.0f, region1Angle2Value);
                    kIndex += 24;
                    uvIndex += 24;
                }
            }
        }

        public override void CalVertices3D() {
            // Cal3D has no builder for the irregular (FrameUC) bar, so it keeps the flat mesh that
            // CalVertices2D has just built instead of vertices left at zero.
            if (arcBarType == ArcBarType.FrameUC) {
                return;
            }

            // Forty segments of 24 vertices give 960 vertices. 6 × 40 × 2 × 3 = 1440 indices make
            // 480 triangles, i.e. six quads (faces) per segment.
            int segments = 40;
            int vertexNumber = 24 * segments;
            int triangleNumber = 6 * segments * 2 * 3;
            _vertices = new Vector3[vertexNumber];
            _normals = new Vector3[vertexNumber];
            _vertices4 = new Vector3[vertexNumber];
            _triangles = new int[triangleNumber];
            _uvs = new Vector2[vertexNumber];
            int ti = 0;
            int vertexPos = 0;
            // The triangles are filled before Cal3D because they depend only on the vertex count.
            // Every 4 consecutive vertices form one quad in the same pattern as 2D, which is why
            // the builders group each block's faces in fours.
            while (ti < triangleNumber) {
                _triangles[ti] = vertexPos;
                _triangles[ti + 1] = vertexPos + 1;
                _triangles[ti + 2] = vertexPos + 2;
                _triangles[ti + 3] = vertexPos + 3;
                _triangles[ti + 4] = vertexPos + 2;
                _triangles[ti + 5] = vertexPos + 1;

                ti += 6;
                vertexPos += 4;
            }
            // The builder fills positions, LineVertices and UVs in the arrays just allocated.
            // _vertices must already be non-null here, or the builder throws.
            Cal3D(segments);
            for (int i = 0; i < _vertices.Length; i++) {
                // The same implicit Vector4-to-Vector3 conversion as in 2D, so this is a position
                // copy.
                _vertices4[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);
            }

            // One fixed axis normal per group of four, matching the block layout: back and front
            // faces, the two side edges, then the outer and inner surfaces. The outer and inner
            // curved surfaces therefore get a single up or down normal rather than one that
            // follows the radius.
            for (int i = 0; i < _vertices.Length; i += 24) {
                _normals[i] = Vector3.back;
                _normals[i + 1] = Vector3.back;
                _normals[i + 2] = Vector3.back;
                _normals[i + 3] = Vector3.back;

                _normals[i + 4] = Vector3.forward;
                _normals[i + 5] = Vector3.forward;
                _normals[i + 6] = Vector3.forward;
                _normals[i + 7] = Vector3.forward;

                _normals[i + 8] = Vector3.left;
                _normals[i + 9] = Vector3.left;
                _normals[i + 10] = Vector3.left;
                _normals[i + 11] = Vector3.left;

                _normals[i + 12] = Vector3.right;
                _normals[i + 13] = Vector3.right;
                _normals[i + 14] = Vector3.right;
                _normals[i + 15] = Vector3.right;

                _normals[i + 16] = Vector3.up;
                _normals[i + 17] = Vector3.up;
                _normals[i + 18] = Vector3.up;
                _normals[i + 19] = Vector3.up;

                _normals[i + 20] = Vector3.down;
                _normals[i + 21] = Vector3.down;
                _normals[i + 22] = Vector3.down;
                _normals[i + 23] = Vector3.down;
            }

        }

        public override void ReCal() {
            // Rebuilds the geometry first, so the arrays are current even when there is no
            // attached object to update.
            CalVertices();
            if (AttachObject == null) {
                Debug.Log("FROM Bar:AttactObject is null");
                return;//附件没有创建Mesh
            }
            MeshRenderer meshRenderer = AttachObject.GetComponent<MeshRenderer>();
            // Picks the material by display mode: the plain bar material for 2D and the meshed-3D
            // fallback, and a separate one for 3D. If Resources.Load finds nothing, the renderer
            // keeps its current material.
            if (VirtualCCHelper.MCCShowMode == ShowMode.TwoDMode) {
                Material mat = Resources.Load<Material>("Materials/Bar");
                if (mat != null) {
                    meshRenderer.material = mat;
                }
            } else if (VirtualCCHelper.MCCShowMode == ShowMode.ThreeDMode) {
                Material mat = Resources.Load<Material>("Materials/BarThree");
                if (mat != null) {
                    meshRenderer.material = mat;
                }
            } else {//带网线的3D模式
                Material mat = Resources.Load<Material>("Materials/Bar");
                if (mat != null) {
                    meshRenderer.material = mat;
                }
            }
            MeshFilter meshFilter = AttachObject.GetComponent<MeshFilter>();
            // A new Mesh is created on every recalculation and assigned to the filter. The
            // previous mesh object is destroyed.
            if (meshFilter.sharedMesh != null) {
                UnityEngine.Object.Destroy(meshFilter.sharedMesh);
            }
            // Vertices are assigned before triangles because Unity checks triangle indices against
            // the mesh's current vertex count.
            Mesh mesh = new Mesh();
            mesh.vertices = _vertices;
            mesh.triangles = _triangles;
            mesh.normals = _normals;
            mesh.uv = _uvs;
            meshFilter.mesh = mesh;

            // The outline goes to the attached SelfManager as its point list, with the count set
            // to match (83 for 40 segments). Refresh is called after every field is set, so it
            // sees the new outline and offset together.
            SelfManager managedObject = AttachObject.GetComponent<SelfManager>();
            managedObject.LocalPos = PosOffset3M;
            managedObject.Vertices4World = LineVertices;
            managedObject.ptNumber = LineVertices.Length;
            managedObject.Refresh();

        }

        public override void UpdateBar(BarPosition barPosition, BarCutType barCutType, Vector2 _p1, Vector2 _p2, float arcHeightM,
            QuaDrangleBarJoinType quaDrangleBarJoinType = QuaDrangleBarJoinType.StraightInclined) {
            // Only stores the new inputs; nothing is rebuilt here, so callers need ReCal or
            // another CalVertices pass afterwards. The arc type and bar width are not changed by
            // this overload.
            P1M = _p1;
            P2M = _p2;
            _barPosition = barPosition;
            _barCutType = barCutType;
            _quaDrangleBarJoinType = quaDrangleBarJoinType;
            _arcHeightM = arcHeightM;
        }

        //更新梁的起终点位置、高度
        public override void UpdateBar(Vector2 _p1, Vector2 _p2, float arcHeightM) {
            // Stores new end points and arc height without rebuilding; the mesh, radii and inner
            // points stay stale until the next rebuild.
            P1M = _p1;
            P2M = _p2;
            _arcHeightM = arcHeightM;
        }

        /// <summary>
        /// Lowest point as seen through the left inner end, in world y. Examples for half length 1,
        /// height 0.5 and width 0.1: 0 for the horizontal type, about -0.034 for the vertical type
        /// and 0.1 for the frame type, each plus CenterPtM3.y. FrameUC and CalVerticesH3D do not
        /// write leftInPt, so the result reflects whichever builder last set it.
        /// </summary>
        public override float GetMinY() {
            return leftInPt.y + CenterPtM3.y;
        }

    }
}
