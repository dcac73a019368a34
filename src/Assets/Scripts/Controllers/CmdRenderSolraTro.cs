/*
 * Exports the design held in VirtualCCHelper.ReleationMap as one JSON message and sends it out
 * through a URL scheme or, on Android, an activity method. The message holds one closed outer
 * contour plus flat shapes for each element: four-point strips for bars and glazing beads,
 * five-point arcs, screen rectangles, and lock and hinge rectangles. Execute calls
 * SendGaldeVexJson, which fills the minX/maxX/minY/maxY fields and builds the setting before
 * either geometry pass. Every TranSolraTro overload except the Vector2 one reads minX and the
 * setting's totals to turn points into fractions of the total width and height, with y flipped.
 * The first pass gathers corner points from frame and join elements into the contour. The second
 * pass asks each element type for its pieces through CreateGlassLinePress, CreateFlyScreen,
 * CreateLockAndHinge and AddLeafInfo, and the filled object is then serialised with
 * Newtonsoft.Json and handed to OpenURL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Newtonsoft.Json;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// 渲染到KShow
    /// </summary>
    public class CmdRenderSolraTro : strange.extensions.command.impl.Command
    {
        /// <summary>
        /// StrangeIoC fills this property with the GameObject bound to CONTEXT_VIEW before Execute
        /// runs.
        /// </summary>
        [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }
        
        /// <summary>
        /// Horizontal extent of the design, written by VirtualCCHelper.GetMinMaxXY through ref
        /// parameters. They start inverted at 100 and -100, so if the helper left them unchanged,
        /// maxX - minX would be -200 and the width handed to the setting would be -200000.
        /// TranSolraTro subtracts minX from every x, so these fields must be filled before any
        /// point is mapped.
        /// </summary>
        float minX = 100f;
        float maxX = -100f;

        /// <summary>
        /// Vertical extent, also written by GetMinMaxXY. Only its difference is used, as the total
        /// height in millimetres. The y mapping in TranSolraTro divides raw y by that height, so a
        /// design whose lowest y is 0 maps onto the range 0 to 1.
        /// </summary>
        float minY = 100f;
        float maxY = -100f;

        /// <summary>
        /// StrangeIoC calls this when the command fires. The whole export, including the platform
        /// call in OpenURL, runs synchronously inside it.
        /// </summary>
        public override void Execute()
        {
            // The log line is written even when the undo list is empty and nothing is sent.
            Debug.Log("CmdRenderSolraTro");
            SendGaldeVexJson();
        }

        /// <summary>
        /// Builds the full JsonGaldeVexVectorData from every element in ReleationMap and hands the
        /// serialised JSON to OpenURL. The order is fixed: bounds first, then the setting, then the
        /// shelter outline, then per-element outlines. Every mapping step divides by the setting's
        /// totals and subtracts minX, so both must exist before any geometry is converted.
        /// </summary>
        private void SendGaldeVexJson()
        {
            // An empty undo list ends the command here with only a log line. No JSON is built and
            // OpenURL is not called.
            if (VirtualCCHelper.undoList.Count == 0)
            {
                Debug.Log("UndoList is null");
                return;
            }

            string data = null;
            // This object collects the shelter string and the barArea, arcBarArea, screenArea,
            // lockArea and hingeArea lists. The passes below only append to it, in map order.
            JsonGaldeVexVectorData jsonGaldeVexData = new JsonGaldeVexVectorData();
            //设置
            VirtualCCHelper.GetMinMaxXY(ref minX, ref maxX, ref minY, ref maxY);
            // The three widths default to 0 and stay 0 when no entry matches below. They are only
            // copied into the setting and take no part in the geometry.
            float leftAndRightMullionWidthMM = 0f;
            float mullionWidthMM = 0f;
            float leafWidthMM = 0f;
            // Takes the first map entry whose TypeName is one of the six frame names and that also
            // casts to Frame. If a frame type does not derive from Frame, the as cast gives null,
            // the loop goes on without breaking, and a later entry may supply the widths instead.
            // When several frames qualify, the enumeration order of ReleationMap decides which one
            // wins.
            foreach (var temp in VirtualCCHelper.ReleationMap)
            {
                if (temp.Value.TypeName == "Frame" || temp.Value.TypeName == "FrameTR" || temp.Value.TypeName == "FrameBEW" ||
                    temp.Value.TypeName == "FrameUC" || temp.Value.TypeName == "FrameCA" || temp.Value.TypeName == "FrameCAS")
                {
                    // The break only happens after a successful cast, so a failed cast never stops
                    // the search early.
                    Frame frame = temp.Value as Frame;
                    if (frame != null)
                    {
                        leftAndRightMullionWidthMM = frame.FrameWidthMM;
                        mullionWidthMM = frame.MullionWidthMM;
                        leafWidthMM = frame.LeafWidthMM;
                        break;
                    }
                }
            }

            // Both totals are passed in millimetres. With minX 0.2 and maxX 1.7, the width is (1.7
            // - 0.2) * 1000 = 1500, and TranSolraTro later turns it back into 1.5 through MMToM. A
            // zero extent (maxX equal to minX) makes every later division by totalWidth give
            // infinity or NaN.
            jsonGaldeVexData.setting = new JsonGaldeVexSetting(leftAndRightMullionWidthMM, mullionWidthMM, (maxY - minY) * 1000, leafWidthMM, (maxX - minX) * 1000);

            JsonGaldeVexSetting _setting = jsonGaldeVexData.setting;

            // pt receives every candidate corner from all outline-bearing elements, in map order.
            // shelterPtList receives the merged points and later the ordered loop.
            List<Vector2> shelterPtList = new List<Vector2>();
            List<Vector2> pt = new List<Vector2>();

            // First pass: only the types tested here add points to the outer contour. Any other
            // TypeName contributes nothing to it.
            foreach (var temp in VirtualCCHelper.ReleationMap)
            {
                if (temp.Value.TypeName == "Frame")
                {
                    Frame frame = temp.Value as Frame;
                    if (frame != null)
                    {
                        // P1M is used as the lower-left corner, since height and width are added
                        // to it. The points run bottom-left, top-left, top-right, bottom-right.
                        pt.Add(frame.P1M);
                        pt.Add(new Vector2(frame.P1M.x, frame.P1M.y + frame.HeightM));
                        pt.Add(new Vector2(frame.P1M.x + frame.WidthM, frame.P1M.y + frame.HeightM));
                        pt.Add(new Vector2(frame.P1M.x + frame.WidthM, frame.P1M.y));
                    }
                }
                else if (temp.Value.TypeName == "FrameBEW")
                {
                    FrameBEW frame = temp.Value as FrameBEW;
                    if (frame != null)
                    {
                        // Sloped top: the left edge rises by LeftHeightM and the right edge by
                        // RightHeightM, so the top edge runs from (x, y + LeftHeightM) to (x +
                        // BEWWidthM, y + RightHeightM).
                        pt.Add(frame.P1M);
                        pt.Add(new Vector2(frame.P1M.x, frame.P1M.y + frame.LeftHeightM));
                        pt.Add(new Vector2(frame.P1M.x + frame.BEWWidthM, frame.P1M.y + frame.RightHeightM));
                        pt.Add(new Vector2(frame.P1M.x + frame.BEWWidthM, frame.P1M.y));
                    }
                }
                else if (temp.Value.TypeName == "FrameTR")
                {
                    FrameTR frame = temp.Value as FrameTR;
                    if (frame != null)
                    {
                        // Gable outline: rectangle top-left, apex, top-right, bottom-right,
                        // bottom-left. The apex sits at half the width and TriagnelHeightM above
                        // HeightM. With P1M (0,0), WidthM 1.2, HeightM 1 and TriagnelHeightM 0.4,
                        // the apex is (0.6, 1.4).
                        pt.Add(frame.P1M + new Vector2(0, frame.HeightM));
                        pt.Add(frame.P1M + new Vector2(frame.WidthM * 0.5f, frame.HeightM + frame.TriagnelHeightM));
                        pt.Add(frame.P1M + new Vector2(frame.WidthM, frame.HeightM));
                        pt.Add(frame.P1M + new Vector2(frame.WidthM, 0));
                        pt.Add(frame.P1M + new Vector2(0, 0));
                    }
                }
                else if (temp.Value.TypeName == "FrameUC")
                {
                    FrameUC frame = temp.Value as FrameUC;
                    if (frame != null)
                    {
                        // Corners are visited as uCorner1, uCorner3, uCorner2, uCorner0. The
                        // fallback points in the else branches show these are top-left, top-right,
                        // bottom-right and bottom-left, so the contour runs clockwise from
                        // top-left. A Rectangle corner replaces the frame corner with points taken
                        // from its notch bars. A missing notch bar simply adds fewer points.
                        if (frame.uCorner1.unfilledCornerType == UnfilledCornerType.Rectangle)
                        {
                            UnfilledCorner corner = frame.uCorner1;
                            if (corner.rectangleHBar != null)
                            {
                                Bar bar = corner.rectangleHBar;
                                // Bar vertices are relative to CenterPtM3, and the Vector3 sum
                                // converts implicitly to Vector2, dropping z.
                                pt.Add(bar.Vertices[1] + bar.CenterPtM3);

                                // This point is moved 0.001 in -x. The merge below groups points
                                // whose x agree within FloatEpsilon and treats two-point groups
                                // specially, so this offset can change which x-group the point
                                // joins.
                                pt.Add(bar.Vertices[3] + bar.CenterPtM3 + new Vector3(-0.001f, 0f, 0f));
                            }
                            if (corner.rectangleVBar != null)
                            {
                                Bar bar = corner.rectangleVBar;
                                pt.Add(bar.Vertices[1] + bar.CenterPtM3);
                            }
                        }
                        else
                        {
                            // A corner that is not a Rectangle notch contributes the plain frame
                            // corner, here top-left.
                            pt.Add(new Vector2(frame.P1M.x, frame.P1M.y + frame.HeightM));
                        }

                        if (frame.uCorner3.unfilledCornerType == UnfilledCornerType.Rectangle)
                        {
                            UnfilledCorner corner = frame.uCorner3;
                            if (corner.rectangleVBar != null)
                            {
                                Bar bar = corner.rectangleVBar;
                                pt.Add(bar.Vertices[3] + bar.CenterPtM3);

                                // Same 0.001 shift as at the top-left notch, here in +x.
                                pt.Add(bar.Vertices[2] + bar.CenterPtM3 + new Vector3(0.001f, 0f, 0f));
                            }
                            if (corner.rectangleHBar != null)
                            {
                                pt.Add(corner.rectangleHBar.Vertices[3] + corner.rectangleHBar.CenterPtM3);
                            }
                        }
                        else
                        {
                            pt.Add(new Vector2(frame.P1M.x + frame.WidthM, frame.P1M.y + frame.HeightM));
                        }

                        if (frame.uCorner2.unfilledCornerType == UnfilledCornerType.Rectangle)
                        {
                            UnfilledCorner corner = frame.uCorner2;
                            if (corner.rectangleVBar != null)
                            {
                                Bar bar = corner.rectangleVBar;
                                pt.Add(bar.Vertices[2] + bar.CenterPtM3);
                                pt.Add(bar.Vertices[3] + bar.CenterPtM3 + new Vector3(0.001f, 0f, 0f));
                            }
                            if (corner.rectangleHBar != null)
                            {
                                pt.Add(corner.rectangleHBar.Vertices[2] + corner.rectangleHBar.CenterPtM3);
                            }
                        }
                        else
                        {
                            pt.Add(new Vector2(frame.P1M.x + frame.WidthM, frame.P1M.y));
                        }

                        if (frame.uCorner0.unfilledCornerType == UnfilledCornerType.Rectangle)
                        {
                            UnfilledCorner corner = frame.uCorner0;
                            if (corner.rectangleVBar != null)
                            {
                                Bar bar = corner.rectangleVBar;
                                pt.Add(bar.Vertices[0] + bar.CenterPtM3);
                            }
                            if (corner.rectangleHBar != null)
                            {
                                Bar bar = corner.rectangleHBar;
                                pt.Add(bar.Vertices[0] + bar.CenterPtM3);
                                // The bottom-left notch ends with a point moved 0.001 in -x, like
                                // the top-left one.
                                pt.Add(bar.Vertices[2] + bar.CenterPtM3 + new Vector3(-0.001f, 0f, 0f));
                            }
                        }
                        else
                        {
                            pt.Add(frame.P1M);
                        }
                    }
                }
                else if (temp.Value.TypeName == "FrameTF")
                {
                    FrameTF frame = temp.Value as FrameTF;
                    if (frame != null)
                    {
                        // Triangle outline: bottom-left, apex, bottom-right. The apex is at WidthM
                        // - Width1M along x and at full height. With WidthM 1.5 and Width1M 0.5,
                        // the apex is 1.0 right of P1M.
                        pt.Add(frame.P1M);
                        pt.Add(frame.P1M + new Vector2(frame.WidthM - frame.Width1M, frame.HeightM));
                        pt.Add(frame.P1M + new Vector2(frame.WidthM, 0));
                    }
                }
                else if (temp.Value.TypeName == "FrameA")
                {
                    FrameA frame = temp.Value as FrameA;
                    if (frame != null)
                    {
                        // The arc is defined by three points: its left base end P1M, its crown at
                        // the x midpoint on P2M's height, and its right base end at P2M.x on P1M's
                        // height. Its seven points p1 to p7 are then appended in field order.
                        var arc = new JsonKFrameArc(frame.P1M, new Vector2(0.5f * (frame.P1M.x + frame.P2M.x), frame.P2M.y), new Vector2(frame.P2M.x, frame.P1M.y));
                        pt.Add(arc.p1);
                        pt.Add(arc.p2);
                        pt.Add(arc.p3);
                        pt.Add(arc.p4);
                        pt.Add(arc.p5);
                        pt.Add(arc.p6);
                        pt.Add(arc.p7);
                    }
                }
                else if (temp.Value.TypeName == "FrameCA")
                {
                    FrameCA frame = temp.Value as FrameCA;
                    if (frame != null)
                    {
                        // Unlike FrameA, the arc here starts and ends on P2M.y and its crown rises
                        // ArcHeightM above that. After its seven points, bottom-right (P1M plus
                        // WidthM) and bottom-left (P1M) close the contour.
                        var arc = new JsonKFrameArc(new Vector2(frame.P1M.x, frame.P2M.y), new Vector2(0.5f * (frame.P1M.x + frame.P2M.x), frame.P2M.y + frame.ArcHeightM), new Vector2(frame.P2M.x, frame.P2M.y));
                        pt.Add(arc.p1);
                        pt.Add(arc.p2);
                        pt.Add(arc.p3);
                        pt.Add(arc.p4);
                        pt.Add(arc.p5);
                        pt.Add(arc.p6);
                        pt.Add(arc.p7);
                        pt.Add(new Vector2(frame.P1M.x + frame.WidthM, frame.P1M.y));
                        pt.Add(frame.P1M);
                    }
                }
                else if (temp.Value.TypeName == "FrameCAS")
                {
                    FrameCAS frame = temp.Value as FrameCAS;
                    if (frame != null)
                    {
                        // Same contour as FrameCA: arc on top, then bottom-right and bottom-left.
                        var arc = new JsonKFrameArc(new Vector2(frame.P1M.x, frame.P2M.y), new Vector2(0.5f * (frame.P1M.x + frame.P2M.x), frame.P2M.y + frame.ArcHeightM), new Vector2(frame.P2M.x, frame.P2M.y));
                        pt.Add(arc.p1);
                        pt.Add(arc.p2);
                        pt.Add(arc.p3);
                        pt.Add(arc.p4);
                        pt.Add(arc.p5);
                        pt.Add(arc.p6);
                        pt.Add(arc.p7);
                        pt.Add(new Vector2(frame.P1M.x + frame.WidthM, frame.P1M.y));
                        pt.Add(frame.P1M);
                    }
                }
                else if (temp.Value.TypeName == "JoinBar")
                {
                    JoinBar joinBar = temp.Value as JoinBar;
                    // Only joins of type SeparationWithJoin add points, in vertex order 1, 3, 2,
                    // 0. Other join types add nothing here or in the second pass.
                    if (joinBar != null && joinBar.JoinType == FrameJoinType.SeparationWithJoin)
                    {
                        pt.Add(joinBar.Vertices[1] + joinBar.CenterPtM3);
                        pt.Add(joinBar.Vertices[3] + joinBar.CenterPtM3);
                        pt.Add(joinBar.Vertices[2] + joinBar.CenterPtM3);
                        pt.Add(joinBar.Vertices[0] + joinBar.CenterPtM3);
                    }
                }
            }

            // Merges the candidates into shelterPtList. A point lying within 0.01 of one already
            // kept is dropped outright. Otherwise the kept points at the same x are examined.
            // Example: with (0,0) and (0,1.2) kept, (0,0.6) is dropped and (0,1.5) replaces
            // (0,1.2).
            pt.ForEach(x =>
            {
                if (!shelterPtList.Exists(item => Vector2.Distance(item, x) < 0.01f))
                {
                    // The column is every kept point whose x is within FloatEpsilon of the new
                    // one, sorted by y ascending. currentGroup[0] is the lowest and
                    // currentGroup[1] the highest when there are two.
                    List<Vector2> currentGroup = shelterPtList.Where(item => Math.Abs(item.x - x.x) <= VirtualCCHelper.FloatEpsilon).OrderBy(item => item.y).ToList();

                    if (currentGroup.Count == 2)//发现最大最小为2
                    {
                        if (x.y < currentGroup[0].y)
                        {
                            // currentGroup holds copies of the Vector2 values, so the slot to
                            // overwrite is found again by distance. The first kept point within
                            // FloatEpsilon of the extreme is the one replaced.
                            var index = shelterPtList.FindIndex(vt => Vector2.Distance(vt, currentGroup[0]) < VirtualCCHelper.FloatEpsilon);
                            shelterPtList[index] = x;
                        }
                        else if (x.y > currentGroup[1].y)
                        {
                            var index = shelterPtList.FindIndex(vt => Vector2.Distance(vt, currentGroup[1]) < VirtualCCHelper.FloatEpsilon);
                            shelterPtList[index] = x;
                        }
                    }
                    else
                    {
                        // With zero, one, or three or more points in the column, the new point is
                        // kept as it is. Only a column of exactly two applies the
                        // keep-the-extremes rule, and a point lying between the two extremes is
                        // dropped.
                        shelterPtList.Add(x);
                    }
                }
            });

            // Sorting by x then y puts the two lowest points of the leftmost column first. The
            // sorted list needs at least two points, or the index [1] throws
            // ArgumentOutOfRangeException.
            List<Vector2> totalPts = shelterPtList.OrderBy(item => item.x).ThenBy(item => item.y).ToList();
            float totalPtsMinY = totalPts[0].y;
            float totalPtsMaxY = totalPts[1].y;

            // The split height is 0.4 times the sum of those two y values, which is 0.8 of their
            // mean. With y values 0 and 1.2 it is 0.48, so a point at 0.5 counts as upper and one
            // at 0.4 as lower.
            float divideLineY = 0.4f * (totalPtsMinY + totalPtsMaxY);//阈值            
            List<Vector2> UpShelterGroup = new List<Vector2>();
            List<Vector2> DownShelterGroup = new List<Vector2>();
            // A point lying exactly on divideLineY goes to the lower group.
            shelterPtList.ForEach(item =>
            {
                if (item.y > divideLineY)
                {
                    UpShelterGroup.Add(item);
                }
                else
                {
                    DownShelterGroup.Add(item);
                }
            });

            // Sorting the upper group by x ascending and the lower group by x descending turns
            // them into one loop: across the top from left to right, then back along the bottom
            // from right to left. Corners (0,0), (0,1.2), (1.5,1.2), (1.5,0) come out as (0,1.2),
            // (1.5,1.2), (1.5,0), (0,0). Within one x, both groups list the higher y first.
            UpShelterGroup = UpShelterGroup.OrderBy(item => item.x).ThenByDescending(item => item.y).ToList();
            DownShelterGroup = DownShelterGroup.OrderByDescending(item => item.x).ThenByDescending(item => item.y).ToList();

            // shelterPtList is reused to hold the ordered loop before it is copied into the
            // ShelterPt.
            shelterPtList.Clear();
            shelterPtList.AddRange(UpShelterGroup);
            shelterPtList.AddRange(DownShelterGroup);

            ShelterPt shelter = new ShelterPt();
            shelterPtList.ForEach(item => shelter.ptList.Add(item));
            // TranSolraTro rewrites the ShelterPt points in place into normalised coordinates.
            // SolraTroString then turns the result into the shelter text.
            shelter = TranSolraTro(shelter, _setting);
            jsonGaldeVexData.shelter = shelter.SolraTroString();

            // Second pass: each entry appends its own pieces. Each piece is normalised by
            // TranSolraTro and turned into text by SolraTroString before it is added to a list.
            // The ifs are not chained with else, but their type names are all distinct, so at most
            // one block runs per entry.
            foreach (var temp in VirtualCCHelper.ReleationMap)
            {
                //边框
                if (temp.Value.TypeName == "Frame" || temp.Value.TypeName == "FrameBEW")
                {
                    // FrameBEW entries are cast to Frame here and used without a null check, so
                    // this block relies on FrameBEW deriving from Frame.
                    Frame _frame = temp.Value as Frame;
                    _frame.FrameBarList.ForEach(bar =>
                    {
                        // Bar corners are passed in vertex order 1, 3, 2, 0. This is the order
                        // JsonGaldeVexBar takes them in, and every bar in this file uses it.
                        JsonGaldeVexBar _barValue = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[3] + bar.CenterPtM3, bar.Vertices[2] + bar.CenterPtM3, bar.Vertices[0] + bar.CenterPtM3);
                        _barValue = TranSolraTro(_barValue, _setting);
                        jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                    });
                }
                //边框_斜边
                if (temp.Value.TypeName == "FrameTR")
                {
                    FrameTR frame = temp.Value as FrameTR;
                    frame.FrameBarList.ForEach(bar =>
                    {
                        // The Top bar of a gable frame is split into two quads, one per slope,
                        // from vertices 0 to 7 of a FoldingBar. A Top bar that does not cast to
                        // FoldingBar adds nothing.
                        if (bar._barPosition == BarPosition.Top)
                        {
                            FoldingBar topBar = bar as FoldingBar;
                            if (topBar != null)
                            {
                                JsonGaldeVexBar _barValue = new JsonGaldeVexBar(topBar.Vertices[1] + topBar.CenterPtM3, topBar.Vertices[3] + topBar.CenterPtM3, topBar.Vertices[2] + topBar.CenterPtM3, topBar.Vertices[0] + topBar.CenterPtM3);
                                _barValue = TranSolraTro(_barValue, _setting);
                                jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());

                                // Vertices 5, 7, 6, 4 form the second half, in the same relative
                                // order as 1, 3, 2, 0.
                                _barValue = new JsonGaldeVexBar(topBar.Vertices[5] + topBar.CenterPtM3, topBar.Vertices[7] + topBar.CenterPtM3, topBar.Vertices[6] + topBar.CenterPtM3, topBar.Vertices[4] + topBar.CenterPtM3);
                                _barValue = TranSolraTro(_barValue, _setting);
                                jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                            }
                        }
                        else
                        {
                            // Each non-Top bar of the gable frame is sent as a single quad.
                            JsonGaldeVexBar _barValue = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[3] + bar.CenterPtM3, bar.Vertices[2] + bar.CenterPtM3, bar.Vertices[0] + bar.CenterPtM3);
                            _barValue = TranSolraTro(_barValue, _setting);
                            jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                        }
                    });
                }
                //边框_三角窗绑串梃
                if (temp.Value.TypeName == "FrameTF")
                {
                    // The triangle frame always sends its left, right and bottom bars. The glazing
                    // then depends on DivideCount.
                    FrameTF frame = temp.Value as FrameTF;
                    if (frame != null)
                    {
                        //左边
                        JsonGaldeVexBar _barValue = new JsonGaldeVexBar(frame.LeftBar.Vertices[1] + frame.LeftBar.CenterPtM3, frame.LeftBar.Vertices[3] + frame.LeftBar.CenterPtM3
                        , frame.LeftBar.Vertices[2] + frame.LeftBar.CenterPtM3, frame.LeftBar.Vertices[0] + frame.LeftBar.CenterPtM3);
                        _barValue = TranSolraTro(_barValue, _setting);
                        jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                        //右边
                        _barValue = new JsonGaldeVexBar(frame.RightBar.Vertices[1] + frame.RightBar.CenterPtM3, frame.RightBar.Vertices[3] + frame.RightBar.CenterPtM3
                        , frame.RightBar.Vertices[2] + frame.RightBar.CenterPtM3, frame.RightBar.Vertices[0] + frame.RightBar.CenterPtM3);
                        _barValue = TranSolraTro(_barValue, _setting);
                        jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                        //底边
                        _barValue = new JsonGaldeVexBar(frame.BottomBar.Vertices[1] + frame.BottomBar.CenterPtM3, frame.BottomBar.Vertices[3] + frame.BottomBar.CenterPtM3
                        , frame.BottomBar.Vertices[2] + frame.BottomBar.CenterPtM3, frame.BottomBar.Vertices[0] + frame.BottomBar.CenterPtM3);
                        _barValue = TranSolraTro(_barValue, _setting);
                        jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());

                        //分梃
                        if (frame.DivideCount == 2)
                        {
                            // With two divisions, the first divider is split into two quads. Both
                            // quads use a shared extra point at vertex 2's x and vertex 0's y. The
                            // left quad is vertices 1, 2, that point, 0; the divider therefore
                            // needs at least five vertices.
                            Bar bar = frame.DivideBarList.FirstOrDefault();
                            //左边
                            _barValue = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[2] + bar.CenterPtM3
                                , new Vector3(bar.Vertices[2].x, bar.Vertices[0].y, bar.Vertices[2].z) + bar.CenterPtM3, 
                                bar.Vertices[0] + bar.CenterPtM3);
                            _barValue = TranSolraTro(_barValue, _setting);
                            jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());

                            //右边
                            _barValue = new JsonGaldeVexBar(bar.Vertices[2] + bar.CenterPtM3, bar.Vertices[3] + bar.CenterPtM3
                                , bar.Vertices[4] + bar.CenterPtM3,
                                new Vector3(bar.Vertices[2].x, bar.Vertices[0].y, bar.Vertices[2].z) + bar.CenterPtM3);
                            // The right quad uses vertices 2, 3, 4 and the shared point, so the
                            // two quads meet along the line from vertex 2 to that point.
                            _barValue = TranSolraTro(_barValue, _setting);
                            jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());

                            //玻璃压线
                            CreateGlassLinePress(jsonGaldeVexData, _setting, frame.BottomBar.Vertices[1] + frame.BottomBar.CenterPtM3, 
                                bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[0] + bar.CenterPtM3);

                            // Right opening: divider vertex 4 is the left base end, divider vertex
                            // 3 the top, and bottom-bar vertex 3 the right base end. The left
                            // opening above uses bottom-bar vertex 1 and divider vertices 1 and 0
                            // the same way.
                            CreateGlassLinePress(jsonGaldeVexData, _setting, bar.Vertices[4] + bar.CenterPtM3,
                                bar.Vertices[3] + bar.CenterPtM3, frame.BottomBar.Vertices[3] + frame.BottomBar.CenterPtM3);
                        }
                        else if (frame.DivideCount == 4)
                        {
                            // Four divisions read dividers 0 to 2. With fewer than three dividers,
                            // this return leaves SendGaldeVexJson itself, not just this branch, so
                            // nothing is serialised or sent.
                            if (frame.DivideBarList.Count < 3)
                            {
                                return;
                            }
                            // Divider 0 is split in two as in the two-division case, and dividers
                            // 1 and 2 are sent as plain quads. The four beads below take their
                            // corners from all three dividers and the bottom bar.
                            Bar bar = frame.DivideBarList.FirstOrDefault();//第1根竖梃
                            Bar bar1 = frame.DivideBarList[1];//第2根水平梃
                            Bar bar2 = frame.DivideBarList[2];//第3根水平梃

                            //左边
                            _barValue = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[2] + bar.CenterPtM3
                                , new Vector3(bar.Vertices[2].x, bar.Vertices[0].y, bar.Vertices[2].z) + bar.CenterPtM3,
                                bar.Vertices[0] + bar.CenterPtM3);
                            _barValue = TranSolraTro(_barValue, _setting);
                            jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());

                            //右边
                            _barValue = new JsonGaldeVexBar(bar.Vertices[2] + bar.CenterPtM3, bar.Vertices[3] + bar.CenterPtM3
                                , bar.Vertices[4] + bar.CenterPtM3,
                                new Vector3(bar.Vertices[2].x, bar.Vertices[0].y, bar.Vertices[2].z) + bar.CenterPtM3);
                            _barValue = TranSolraTro(_barValue, _setting);
                            jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());

                            //水平梃1
                            _barValue = new JsonGaldeVexBar(bar1.Vertices[1] + bar1.CenterPtM3, bar1.Vertices[3] + bar1.CenterPtM3
                                , bar1.Vertices[2] + bar1.CenterPtM3, bar1.Vertices[0] + bar1.CenterPtM3);
                            _barValue = TranSolraTro(_barValue, _setting);
                            jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());

                            //水平梃2
                            _barValue = new JsonGaldeVexBar(bar2.Vertices[1] + bar2.CenterPtM3, bar2.Vertices[3] + bar2.CenterPtM3
                                , bar2.Vertices[2] + bar2.CenterPtM3, bar2.Vertices[0] + bar2.CenterPtM3);
                            _barValue = TranSolraTro(_barValue, _setting);
                            jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());

                            #region 玻璃压线
                            //第1个玻璃压线
                            CreateGlassLinePress(jsonGaldeVexData, _setting, frame.BottomBar.Vertices[1] + frame.BottomBar.CenterPtM3
                                , bar1.Vertices[0] + bar1.CenterPtM3, bar1.Vertices[2] + bar1.CenterPtM3);

                            //第2个玻璃压线
                            CreateGlassLinePress(jsonGaldeVexData, _setting, bar1.Vertices[1] + bar1.CenterPtM3
                                , bar.Vertices[1] + bar.CenterPtM3, bar1.Vertices[3] + bar1.CenterPtM3);

                            //第3个玻璃压线
                            CreateGlassLinePress(jsonGaldeVexData, _setting, bar2.Vertices[1] + bar2.CenterPtM3,
                                bar.Vertices[3] + bar.CenterPtM3, bar2.Vertices[3] + bar2.CenterPtM3);

                            //第4个玻璃压线
                            CreateGlassLinePress(jsonGaldeVexData, _setting, bar2.Vertices[0] + bar2.CenterPtM3,
                                bar2.Vertices[2] + bar2.CenterPtM3, frame.BottomBar.Vertices[3] + frame.BottomBar.CenterPtM3);
                            #endregion
                        }
                        else
                        {
                            // Any other DivideCount, including 0, gives one triangular bead. It
                            // uses the bottom bar's vertices 1 and 3 as the base ends and the left
                            // bar's vertex 2 as the top.
                            Vector2 p1 = frame.BottomBar.Vertices[1] + frame.BottomBar.CenterPtM3;
                            Vector2 p2 = frame.LeftBar.Vertices[2] + frame.LeftBar.CenterPtM3;
                            Vector2 p3 = frame.BottomBar.Vertices[3] + frame.BottomBar.CenterPtM3;
                            //玻璃压线
                            CreateGlassLinePress(jsonGaldeVexData, _setting, p1, p2, p3);
                        }                       
                    }
                }
                //圆弧窗
                if (temp.Value.TypeName == "FrameA")
                {
                    FrameA frame = temp.Value as FrameA;
                    if (frame != null)
                    {
                        // The outer arc bar goes to arcBarArea as five points: arc centre, end
                        // points P1M and P2M, then LeftInPt and RightInPt, passed in that order.
                        var frame_arcBar = frame.ArcBarOut;
                        JsonGaldeVexArcBar _value = new JsonGaldeVexArcBar(frame_arcBar.ArcCenterWorldPt, frame_arcBar.P1M, frame_arcBar.P2M, frame_arcBar.LeftInPt, frame_arcBar.RightInPt);
                        _value = TranSolraTro(_value, _setting);
                        jsonGaldeVexData.arcBarArea.Add(_value.SolraTroString());

                        //底边梃
                        JsonGaldeVexBar _barValue = new JsonGaldeVexBar(frame.BottomBar.Vertices[1] + frame.BottomBar.CenterPtM3, frame.BottomBar.Vertices[3] + frame.BottomBar.CenterPtM3
                        , frame.BottomBar.Vertices[2] + frame.BottomBar.CenterPtM3, frame.BottomBar.Vertices[0] + frame.BottomBar.CenterPtM3);
                        _barValue = TranSolraTro(_barValue, _setting);
                        jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());

                        //分梃组
                        frame.InFrameVariableBarList.ForEach(bar =>
                        {
                            // The captured local _barValue is reused for each divider. Each
                            // iteration builds and appends its own value before the next one
                            // overwrites it.
                            _barValue = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[3] + bar.CenterPtM3, bar.Vertices[2] + bar.CenterPtM3, bar.Vertices[0] + bar.CenterPtM3);
                            _barValue = TranSolraTro(_barValue, _setting);
                            jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                        });

                        // An inner arc is added only when SecondArc is set. It lands in arcBarArea
                        // after the outer arc, while the bottom bar and dividers are already in
                        // barArea.
                        if (frame.SecondArc)
                        {
                            frame_arcBar = frame.ArcBarIn;
                            _value = new JsonGaldeVexArcBar(frame_arcBar.ArcCenterWorldPt, frame_arcBar.P1M, frame_arcBar.P2M, frame_arcBar.LeftInPt, frame_arcBar.RightInPt);
                            _value = TranSolraTro(_value, _setting);
                            jsonGaldeVexData.arcBarArea.Add(_value.SolraTroString());
                        }
                    }
                }
                //弧三角
                if (temp.Value.TypeName == "FrameCA")
                {
                    FrameCA frame = temp.Value as FrameCA;
                    frame.FrameBarList.ForEach(bar =>
                    {
                        // The Top bar is sent as an arc whose centre and inner points come from
                        // frame.topBar, while its end points come from the list entry itself.
                        // frame.topBar is cast with as and used unchecked, so it must be an ArcBar
                        // whenever a Top bar is listed.
                        if (bar._barPosition == BarPosition.Top)
                        {
                            ArcBar arcbar = frame.topBar as ArcBar;
                            JsonGaldeVexArcBar _value = new JsonGaldeVexArcBar(arcbar.ArcCenterWorldPt, bar.P1M, bar.P2M, arcbar.LeftInPt, arcbar.RightInPt);
                            _value = TranSolraTro(_value, _setting);
                            jsonGaldeVexData.arcBarArea.Add(_value.SolraTroString());
                        }
                        else
                        {
                            JsonGaldeVexBar _barValue = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[3] + bar.CenterPtM3, bar.Vertices[2] + bar.CenterPtM3, bar.Vertices[0] + bar.CenterPtM3);
                            _barValue = TranSolraTro(_barValue, _setting);
                            jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                        }
                    });
                }
                //弧三角（定分格）
                if (temp.Value.TypeName == "FrameCAS")
                {
                    FrameCAS frame = temp.Value as FrameCAS;
                    frame.FrameBarList.ForEach(bar =>
                    {
                        // Frame bars are handled as for FrameCA. The fixed and movable dividers
                        // that follow are specific to this type.
                        if (bar._barPosition == BarPosition.Top)
                        {
                          ArcBar arcbar = frame.topBar as ArcBar;
                            JsonGaldeVexArcBar _value = new JsonGaldeVexArcBar(arcbar.ArcCenterWorldPt, bar.P1M, bar.P2M, arcbar.LeftInPt, arcbar.RightInPt);
                            _value = TranSolraTro(_value, _setting);
                            jsonGaldeVexData.arcBarArea.Add(_value.SolraTroString());
                        }
                        else
                        {
                            JsonGaldeVexBar _barValue = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[3] + bar.CenterPtM3, bar.Vertices[2] + bar.CenterPtM3, bar.Vertices[0] + bar.CenterPtM3);
                            _barValue = TranSolraTro(_barValue, _setting);
                            jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                        }
                    });
                    //分梃组-固定梃
                    frame.InFrameFixedBarList.ForEach(bar =>
                    {
                        // A fixed divider at the Top position becomes an arc when it is an ArcBar
                        // and a quad otherwise. Fixed dividers at any other position are always
                        // quads.
                        if (bar._barPosition == BarPosition.Top)
                        {
                            ArcBar arcbar = bar as ArcBar;
                            if (arcbar != null)
                            {
                                JsonGaldeVexArcBar _value = new JsonGaldeVexArcBar(arcbar.ArcCenterWorldPt, bar.P1M, bar.P2M, arcbar.LeftInPt, arcbar.RightInPt);
                                _value = TranSolraTro(_value, _setting);
                                jsonGaldeVexData.arcBarArea.Add(_value.SolraTroString());
                            }
                            else
                            {
                                JsonGaldeVexBar _barValue = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[3] + bar.CenterPtM3, bar.Vertices[2] + bar.CenterPtM3, bar.Vertices[0] + bar.CenterPtM3);
                                _barValue = TranSolraTro(_barValue, _setting);
                                jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                            }
                        }
                        else
                        {
                            JsonGaldeVexBar _barValue = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[3] + bar.CenterPtM3, bar.Vertices[2] + bar.CenterPtM3, bar.Vertices[0] + bar.CenterPtM3);
                            _barValue = TranSolraTro(_barValue, _setting);
                            jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                        }
                    });
                    //分梃组-可移动梃
                    frame.InFrameVariableBarList.ForEach(bar =>
                    {
                        // Movable dividers are always sent as plain quads.
                        JsonGaldeVexBar _barValue = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[3] + bar.CenterPtM3, bar.Vertices[2] + bar.CenterPtM3, bar.Vertices[0] + bar.CenterPtM3);
                        _barValue = TranSolraTro(_barValue, _setting);
                        jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                    });

                }
                //转角窗
                if (temp.Value.TypeName == "FrameUC")
                {
                    FrameUC frame = temp.Value as FrameUC;
                    frame.FrameBarList.ForEach(bar =>
                    {
                        // Frame bars come first. Then each corner adds its horizontal, vertical
                        // and bevel bars in that order, each only when present.
                        JsonGaldeVexBar _barValue = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[3] + bar.CenterPtM3, bar.Vertices[2] + bar.CenterPtM3, bar.Vertices[0] + bar.CenterPtM3);
                        _barValue = TranSolraTro(_barValue, _setting);
                        jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                    });
                    frame.uCornerList.ForEach(unfilledCorner =>
                    {
                        // _barValue starts null and is rebuilt for each bar that exists, so a
                        // corner with no bars adds nothing.
                        JsonGaldeVexBar _barValue = null;
                        if (unfilledCorner.rectangleHBar != null)
                        {
                            Bar bar = unfilledCorner.rectangleHBar;
                            _barValue = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[3] + bar.CenterPtM3, bar.Vertices[2] + bar.CenterPtM3, bar.Vertices[0] + bar.CenterPtM3);
                            _barValue = TranSolraTro(_barValue, _setting);
                            jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                        }
                        if (unfilledCorner.rectangleVBar != null)
                        {
                            Bar bar = unfilledCorner.rectangleVBar;
                            _barValue = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[3] + bar.CenterPtM3, bar.Vertices[2] + bar.CenterPtM3, bar.Vertices[0] + bar.CenterPtM3);
                            _barValue = TranSolraTro(_barValue, _setting);
                            jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                        }
                        if (unfilledCorner.bevelEdgeBar != null)
                        {
                            Bar bar = unfilledCorner.bevelEdgeBar;
                            _barValue = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[3] + bar.CenterPtM3, bar.Vertices[2] + bar.CenterPtM3, bar.Vertices[0] + bar.CenterPtM3);
                            _barValue = TranSolraTro(_barValue, _setting);
                            jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                        }
                    });

                }
                if (temp.Value.TypeName == "JoinBar")
                {
                    JoinBar joinBar = temp.Value as JoinBar;
                    // This is the same SeparationWithJoin filter as in the contour pass, so a join
                    // adds to both the contour and barArea, or to neither.
                    if (joinBar != null && joinBar.JoinType == FrameJoinType.SeparationWithJoin)
                    {
                        JsonGaldeVexBar _value = new JsonGaldeVexBar(joinBar.Vertices[1] + joinBar.CenterPtM3, joinBar.Vertices[3] + joinBar.CenterPtM3,
              joinBar.Vertices[2] + joinBar.CenterPtM3, joinBar.Vertices[0] + joinBar.CenterPtM3);
                        _value = TranSolraTro(_value, _setting);
                        jsonGaldeVexData.barArea.Add(_value.SolraTroString());
                    }
                }
                //玻璃
                if (temp.Value.TypeName == "Glass")
                {
                    Glass glass = temp.Value as Glass;
                    if (glass != null)
                    {
                        // Normal glass gets a four-sided bead from its vertices. The overload
                        // without a setting reads it from jsonGaldeVexData.setting, which is assigned
                        // above.
                        if (glass.GlassType == GlassTypeEnum.Normal)
                        {
                            CreateGlassLinePress(jsonGaldeVexData, glass.Vertices[1] + glass.CenterPtM3, glass.Vertices[3] + glass.CenterPtM3, glass.Vertices[2] + glass.CenterPtM3, glass.Vertices[0] + glass.CenterPtM3);
                        }
                        else if (glass.GlassType == GlassTypeEnum.Vertices)
                        {
                            // The four-vertex case passes the same vertex order 1, 3, 2, 0 as the
                            // Normal case. A vertex count other than 4 or 8 adds no bead.
                            if (glass.Vertices.Length == 4)
                            {
                                Vector2 leftUpOut = glass.Vertices[1] + glass.CenterPtM3;
                                Vector2 leftDownOut = glass.Vertices[3] + glass.CenterPtM3;
                                Vector2 rightDownOut = glass.Vertices[2] + glass.CenterPtM3;
                                Vector2 rightUpOut = glass.Vertices[0] + glass.CenterPtM3;
                                CreateGlassLinePress(jsonGaldeVexData, leftUpOut, leftDownOut, rightDownOut, rightUpOut);
                            }
                            else if (glass.Vertices.Length == 8)
                            {
                                // Five-sided glass: the outline runs p1 (vertex 1), p5 (vertex 3),
                                // p2 (vertex 7), p3 (vertex 6), p4 (vertex 0). Each edge gets an
                                // offset line at LinePressingWidthM, given by two points from
                                // GetLineDownPt or GetLineUpPt. Intersecting neighbouring offset
                                // lines gives the inner corners.
                                float width = VirtualCCHelper.LinePressingWidthM;
                                Vector2 p1 = glass.Vertices[1] + glass.CenterPtM3;
                                Vector2 p2 = glass.Vertices[7] + glass.CenterPtM3;
                                Vector2 p3 = glass.Vertices[6] + glass.CenterPtM3;
                                Vector2 p4 = glass.Vertices[0] + glass.CenterPtM3;
                                Vector2 p5 = glass.Vertices[3] + glass.CenterPtM3;

                                // p1Down marks edge p1-p5, p2Down edge p5-p2, p3Down edge p2-p3,
                                // p4Up edge p4-p3 and p1Up edge p1-p4. The edge is named after the
                                // point it starts from, not after both ends.
                                Vector2 p1Down1 = VirtualCCHelper.GetLineDownPt(p1, p5, p1, width);
                                Vector2 p1Down2 = VirtualCCHelper.GetLineDownPt(p1, p5, p5, width);
                                Vector2 p2Down1 = VirtualCCHelper.GetLineDownPt(p5, p2, p5, width);
                                Vector2 p2Down2 = VirtualCCHelper.GetLineDownPt(p5, p2, p2, width);
                                Vector2 p3Down1 = VirtualCCHelper.GetLineDownPt(p2, p3, p2, width);
                                Vector2 p3Down2 = VirtualCCHelper.GetLineDownPt(p2, p3, p3, width);
                                Vector2 p4Up1 = VirtualCCHelper.GetLineUpPt(p4, p3, p4, width);
                                Vector2 p4Up2 = VirtualCCHelper.GetLineUpPt(p4, p3, p3, width);
                                Vector2 p1Up1 = VirtualCCHelper.GetLineUpPt(p1, p4, p1, width);
                                Vector2 p1Up2 = VirtualCCHelper.GetLineUpPt(p1, p4, p4, width);
                                Vector2 intersection1 = VirtualCCHelper.GetIntersection(p1Down1, p1Down2, p2Down1, p2Down2);
                                Vector2 intersection2 = VirtualCCHelper.GetIntersection(p1Down1, p1Down2, p1Up1, p1Up2);
                                Vector2 intersection3 = VirtualCCHelper.GetIntersection(p2Down1, p2Down2, p3Down1, p3Down2);
                                Vector2 intersection4 = VirtualCCHelper.GetIntersection(p4Up1, p4Up2, p3Down1, p3Down2);
                                Vector2 intersection5 = VirtualCCHelper.GetIntersection(p1Up1, p1Up2, p4Up1, p4Up2);
                                // Each strip is an outer edge plus the two inner corners on that
                                // edge. value1 covers p1-p4, value3 p1-p5, value4 p5-p2, value2
                                // p2-p3 and value5 p4-p3. Intersection 1 is the inner corner at
                                // p5, 2 at p1, 3 at p2, 4 at p3 and 5 at p4.
                                JsonGaldeVexBar _value1 = new JsonGaldeVexBar(p1, intersection2, intersection5, p4);
                                JsonGaldeVexBar _value2 = new JsonGaldeVexBar(intersection3, p2, p3, intersection4);
                                JsonGaldeVexBar _value3 = new JsonGaldeVexBar(p1, p5, intersection1, intersection2);
                                JsonGaldeVexBar _value4 = new JsonGaldeVexBar(p5, p2, intersection3, intersection1);
                                JsonGaldeVexBar _value5 = new JsonGaldeVexBar(intersection5, intersection4, p3, p4);

                                // All five strips are normalised before any is appended. Their
                                // order in barArea is value1 to value5, not the order of the
                                // outline.
                                _value1 = TranSolraTro(_value1, _setting);
                                _value2 = TranSolraTro(_value2, _setting);
                                _value3 = TranSolraTro(_value3, _setting);
                                _value4 = TranSolraTro(_value4, _setting);
                                _value5 = TranSolraTro(_value5, _setting);

                                jsonGaldeVexData.barArea.Add(_value1.SolraTroString());
                                jsonGaldeVexData.barArea.Add(_value2.SolraTroString());
                                jsonGaldeVexData.barArea.Add(_value3.SolraTroString());
                                jsonGaldeVexData.barArea.Add(_value4.SolraTroString());
                                jsonGaldeVexData.barArea.Add(_value5.SolraTroString());
                            }
                        }
                    }
                }
                //飞屏
                if (temp.Value.TypeName == "FlyScreen")
                {
                    FlyScreen flyScreen = temp.Value as FlyScreen;
                    if (flyScreen != null)
                    {
                        // A fly screen gets a rectangular bead, then a screen area inset by the
                        // same LinePressingWidthM, which fills the hole the bead leaves.
                        Vector2 p1M = flyScreen.P1M;
                        Vector2 p2M = flyScreen.P2M;
                        CreateGlassLinePress(jsonGaldeVexData, _setting, p1M, p2M);
                        CreateFlyScreen(jsonGaldeVexData, _setting, p1M, p2M);
                    }
                }
                //边框-三角窗
                if (temp.Value.TypeName == "FrameTriangleRoof")
                {
                    // FrameTriangleRoof entries are read as FrameTR through the leftBar, rightBar,
                    // bottomBar and topBar fields rather than FrameBarList. The cast is used
                    // without a null check. topBar must have at least eight vertices for its two
                    // quads.
                    FrameTR frame = temp.Value as FrameTR;

                    JsonGaldeVexBar _barValue = new JsonGaldeVexBar(frame.leftBar.Vertices[1] + frame.leftBar.CenterPtM3, frame.leftBar.Vertices[3] + frame.leftBar.CenterPtM3
                     , frame.leftBar.Vertices[2] + frame.leftBar.CenterPtM3, frame.leftBar.Vertices[0] + frame.leftBar.CenterPtM3);
                    _barValue = TranSolraTro(_barValue, _setting);
                    jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                    _barValue = new JsonGaldeVexBar(frame.rightBar.Vertices[1] + frame.rightBar.CenterPtM3, frame.rightBar.Vertices[3] + frame.rightBar.CenterPtM3
           , frame.rightBar.Vertices[2] + frame.rightBar.CenterPtM3, frame.rightBar.Vertices[0] + frame.rightBar.CenterPtM3);
                    _barValue = TranSolraTro(_barValue, _setting);
                    jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                    _barValue = new JsonGaldeVexBar(frame.bottomBar.Vertices[1] + frame.bottomBar.CenterPtM3, frame.bottomBar.Vertices[3] + frame.bottomBar.CenterPtM3
           , frame.bottomBar.Vertices[2] + frame.bottomBar.CenterPtM3, frame.bottomBar.Vertices[0] + frame.bottomBar.CenterPtM3);
                    _barValue = TranSolraTro(_barValue, _setting);
                    jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                    _barValue = new JsonGaldeVexBar(frame.topBar.Vertices[1] + frame.topBar.CenterPtM3, frame.topBar.Vertices[3] + frame.topBar.CenterPtM3
         , frame.topBar.Vertices[2] + frame.topBar.CenterPtM3, frame.topBar.Vertices[0] + frame.topBar.CenterPtM3);
                    _barValue = TranSolraTro(_barValue, _setting);
                    jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                    _barValue = new JsonGaldeVexBar(frame.topBar.Vertices[5] + frame.topBar.CenterPtM3, frame.topBar.Vertices[7] + frame.topBar.CenterPtM3
         , frame.topBar.Vertices[6] + frame.topBar.CenterPtM3, frame.topBar.Vertices[4] + frame.topBar.CenterPtM3);
                    _barValue = TranSolraTro(_barValue, _setting);
                    jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                }
                //独立梃
                if (temp.Value.TypeName == "Bar")
                {
                    // A standalone bar is one quad in the usual 1, 3, 2, 0 order.
                    Bar bar = temp.Value as Bar;
                    if (bar != null)
                    {
                        JsonGaldeVexBar _barValue = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3, bar.Vertices[3] + bar.CenterPtM3
                             , bar.Vertices[2] + bar.CenterPtM3, bar.Vertices[0] + bar.CenterPtM3);
                        _barValue = TranSolraTro(_barValue, _setting);
                        jsonGaldeVexData.barArea.Add(_barValue.SolraTroString());
                    }
                }
                // A single leaf goes through AddLeafInfo with the default hasLockAndHinge, so it
                // always gets lock and hinge rectangles.
                if (temp.Value.TypeName == "GlassLeaf" || temp.Value.TypeName == "ScreenLeaf")
                {
                    Leaf leaf = temp.Value as Leaf;
                    if (leaf != null)
                    {
                        AddLeafInfo(jsonGaldeVexData, _setting, leaf);
                    }
                }
                // A double leaf sends its left leaf and then its right leaf, each with its own
                // lock and hinges.
                if (temp.Value.TypeName == "DoubleGlassLeaf" || temp.Value.TypeName == "DoubleScreenLeaf")
                {
                    DoubleLeaf doubleLeaf = temp.Value as DoubleLeaf;
                    if (doubleLeaf != null)
                    {
                        AddLeafInfo(jsonGaldeVexData, _setting, doubleLeaf._leftLeaf);
                        AddLeafInfo(jsonGaldeVexData, _setting, doubleLeaf._rightLeaf);
                    }
                }
                //独立窗扇
                if (temp.Value.TypeName == "GlassSash" || temp.Value.TypeName == "ScreenSash")
                {
                    BaseSash _baseSash = temp.Value as BaseSash;
                    if (_baseSash != null)
                    {
                        // Each sash element is handled by what its leaf casts to. The SashLeaf and
                        // ScreenLeaf checks are independent, so a leaf matching both is drawn by
                        // both blocks.
                        _baseSash._sashElementList.ForEach(sash =>
                        {
                            Debug.Log("TypeName:" + sash._sashType);
                            SashLeaf sashLeaf = sash._sashLeaf as SashLeaf;
                            if (sashLeaf != null)
                            {
                                // Sash frame bars are moved by the sash leaf's P1M3 on top of
                                // their own CenterPtM3, so bar vertices here are relative to the
                                // leaf.
                                sashLeaf._frame.FrameBarList.ForEach(bar =>
                                {
                                    JsonGaldeVexBar bar_value = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3 + ((SashLeaf)sash._sashLeaf).P1M3, bar.Vertices[3] + bar.CenterPtM3 + ((SashLeaf)sash._sashLeaf).P1M3
                           , bar.Vertices[2] + bar.CenterPtM3 + ((SashLeaf)sash._sashLeaf).P1M3, bar.Vertices[0] + bar.CenterPtM3 + ((SashLeaf)sash._sashLeaf).P1M3);
                                    bar_value = TranSolraTro(bar_value, _setting);
                                    jsonGaldeVexData.barArea.Add(bar_value.SolraTroString());
                                });
                                // The opening corners are vertices 0 and 3 shifted by PosOffset3M,
                                // a different offset from the P1M3 used for the bars. Vertex 0 is
                                // treated as the lower corner and vertex 3 as the upper one.
                                Vector3 p1M = ((SashLeaf)sash._sashLeaf).Vertices[0] + ((SashLeaf)sash._sashLeaf).PosOffset3M;
                                Vector3 p2M = ((SashLeaf)sash._sashLeaf).Vertices[3] + ((SashLeaf)sash._sashLeaf).PosOffset3M;

                                float width = VirtualCCHelper.LinePressingWidthM;
                                // A screen sash sends the full opening rectangle as its screen
                                // area, with no inset and no bead. A glass sash gets only the
                                // bead.
                                if (sash._sashType == SashType.ScreenSash)
                                {
                                    JsonGaldeVexBar _value = new JsonGaldeVexBar(new Vector2(p1M.x, p2M.y), new Vector2(p2M.x, p2M.y), new Vector2(p2M.x, p1M.y), new Vector2(p1M.x, p1M.y));
                                    _value = TranSolraTro(_value, _setting);
                                    jsonGaldeVexData.screenArea.Add(_value.SolraTroString());
                                }
                                else if (sash._sashType == SashType.GlassSash)
                                {
                                    CreateGlassLinePress(jsonGaldeVexData, _setting, p1M, p2M);
                                }
                            }
                            // ScreenLeaf elements go through AddLeafInfo, so they get frame bars,
                            // bead, screen and lock and hinge rectangles.
                            ScreenLeaf screenLeaf = sash._sashLeaf as ScreenLeaf;
                            if (screenLeaf != null)
                            {
                                AddLeafInfo(jsonGaldeVexData, _setting, screenLeaf);
                            }
                        });
                    }
                }
                if (temp.Value.TypeName == "FoldLeaf")
                {
                    FoldLeaf foldLeaf = temp.Value as FoldLeaf;
                    if (foldLeaf != null)
                    {
                        // Leaves 0 to LeftCount-1 form the left group and the next RightCount
                        // leaves the right group. Lock and hinges go only on the last left leaf
                        // and the first right leaf. With LeftCount 3 and RightCount 2, leaves 0 to
                        // 4 are sent and the hardware goes on leaves 2 and 3.
                        for (int i = 0; i < foldLeaf.LeftCount; i++)
                        {
                            AddLeafInfo(jsonGaldeVexData, _setting, foldLeaf._leafElementList[i], i == foldLeaf.LeftCount - 1 ? true : false);
                        }

                        for (int i = 0; i < foldLeaf.RightCount; i++)
                        {
                            // Adding LeftCount skips past the left group. _leafElementList needs
                            // at least LeftCount + RightCount entries.
                            AddLeafInfo(jsonGaldeVexData, _setting, foldLeaf._leafElementList[i + foldLeaf.LeftCount], i == 0 ? true : false);
                        }
                    }
                }
                if (temp.Value.TypeName == "LeafInLeaf")
                {
                    LeafInLeaf _leafInLeaf = temp.Value as LeafInLeaf;
                    if (_leafInLeaf != null)
                    {
                        // The outer frame and the child frame are both offset by the LeafInLeaf's
                        // own P1M3, so both are placed from the same origin.
                        _leafInLeaf._frame.FrameBarList.ForEach(bar =>
                        {
                            JsonGaldeVexBar bar_value = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3 + _leafInLeaf.P1M3, bar.Vertices[3] + bar.CenterPtM3 + _leafInLeaf.P1M3
                            , bar.Vertices[2] + bar.CenterPtM3 + _leafInLeaf.P1M3, bar.Vertices[0] + bar.CenterPtM3 + _leafInLeaf.P1M3);
                            bar_value = TranSolraTro(bar_value, _setting);
                            jsonGaldeVexData.barArea.Add(bar_value.SolraTroString());
                        });
                        _leafInLeaf._childFrame.FrameBarList.ForEach(bar =>
                        {
                            JsonGaldeVexBar bar_value = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3 + _leafInLeaf.P1M3, bar.Vertices[3] + bar.CenterPtM3 + _leafInLeaf.P1M3
                            , bar.Vertices[2] + bar.CenterPtM3 + _leafInLeaf.P1M3, bar.Vertices[0] + bar.CenterPtM3 + _leafInLeaf.P1M3);
                            bar_value = TranSolraTro(bar_value, _setting);
                            jsonGaldeVexData.barArea.Add(bar_value.SolraTroString());
                        });

                        // Both frames get lock and hinge rectangles placed by the LeafInLeaf's
                        // open way, so the two sets face the same direction. The lock inset in
                        // both calls is the outer frame's LeafWidthM, because that overload reads
                        // _leaf._frame.
                        CreateLockAndHinge(jsonGaldeVexData, _setting, _leafInLeaf._frame.P1M + _leafInLeaf.P1M, _leafInLeaf._frame.P2M + _leafInLeaf.P1M, _leafInLeaf);
                        CreateLockAndHinge(jsonGaldeVexData, _setting, _leafInLeaf._childFrame.P1M + _leafInLeaf.P1M, _leafInLeaf._childFrame.P2M + _leafInLeaf.P1M, _leafInLeaf);

                        // The bead and screen sit inside the child frame, inset by its LeafWidthM
                        // on both axes. With child P1M (0,0) and P2M (0.8,1.2), LeafInLeaf P1M
                        // (0.5,0) and LeafWidthM 0.06, the opening runs from (0.56,0.06) to
                        // (1.24,1.14).
                        Vector2 p1M = _leafInLeaf._childFrame.P1M + _leafInLeaf.P1M + new Vector2(_leafInLeaf._childFrame.LeafWidthM, _leafInLeaf._childFrame.LeafWidthM);
                        Vector2 p2M = _leafInLeaf._childFrame.P2M + _leafInLeaf.P1M - new Vector2(_leafInLeaf._childFrame.LeafWidthM, _leafInLeaf._childFrame.LeafWidthM);
                        float width = VirtualCCHelper.LinePressingWidthM;

                        // The bead and screen share the same corners, so the screen fills exactly
                        // the hole inside the bead strips.
                        CreateGlassLinePress(jsonGaldeVexData, _setting, p1M, p2M);

                        CreateFlyScreen(jsonGaldeVexData, _setting, p1M, p2M);
                    }
                }
            }

            data = JsonUtility.ToJson(jsonGaldeVexData);
            // NullValueHandling.Ignore drops null members from the Newtonsoft output. Unset
            // references are therefore absent from the JSON rather than written as null.
            var serializerSettings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
            };
            // The string handed to OpenURL is this Newtonsoft serialisation, so the receiver sees
            // the member names and formats that Newtonsoft produces.
            string newJson = JsonConvert.SerializeObject(jsonGaldeVexData, serializerSettings);
            Debug.Log("JsonNewtonsoft:" + newJson);
            OpenURL(newJson);
        }

        /// <summary>
        /// Windows, iOS and other platforms open TargetScheme followed by the URL-escaped JSON.
        /// Android instead calls openGaldevex on the current activity with the raw, unescaped JSON.
        /// </summary>
        private void OpenURL(string data)
        {
            // EscapeURL percent-encodes the JSON so it can follow the scheme prefix. The escaped
            // URL is built and logged on every platform, Android included.
            string url = VirtualCCHelper.TargetScheme + WWW.EscapeURL(data);
            Debug.Log("OpenURL  Send Data:" + url);
            // The Windows, iPhone and fallback branches make the same Application.OpenURL call.
            // Only Android takes a different path.
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                Application.OpenURL(url);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                // UnityPlayer.currentActivity is the running Android activity. Call invokes its
                // Java method openGaldevex with one String argument, so the activity class must
                // define that method or the call fails at runtime. The using blocks release the
                // JNI references after the call.
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("openGaldevex",data);
                    }
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL(url);
            }
            else
            {
                Application.OpenURL(url);
            }
        }

        /// <summary>
        /// Emits one leaf: its frame bars moved by P1M3, a rectangular bead over the opening, a
        /// screen area for a ScreenLeaf, and lock and hinge rectangles unless hasLockAndHinge is
        /// false. The hardware is placed from P1M3 and P2M3, while the bead and screen use the
        /// opening corners.
        /// </summary>
        private void AddLeafInfo(JsonGaldeVexVectorData jsonGaldeVexData, JsonGaldeVexSetting _setting, Leaf _leaf, bool hasLockAndHinge = true)
        {
            Vector3 p1M = _leaf.P1M3;
            Vector3 p2M = _leaf.P2M3;
            // Each bar corner is CenterPtM3 plus the leaf's P1M3, in vertex order 1, 3, 2, 0.
            _leaf._frame.FrameBarList.ForEach(bar =>
            {
                JsonGaldeVexBar bar_value = new JsonGaldeVexBar(bar.Vertices[1] + bar.CenterPtM3 + _leaf.P1M3, bar.Vertices[3] + bar.CenterPtM3 + _leaf.P1M3
         , bar.Vertices[2] + bar.CenterPtM3 + _leaf.P1M3, bar.Vertices[0] + bar.CenterPtM3 + _leaf.P1M3);
                bar_value = TranSolraTro(bar_value, _setting);
                jsonGaldeVexData.barArea.Add(bar_value.SolraTroString());
            });
            // The bead and screen helpers add the width to p1 and subtract it from p2. Vertex 0
            // must therefore be the lower-left and vertex 3 the upper-right corner of the opening.
            Vector3 p1 = _leaf.Vertices[0] + _leaf.PosOffset3M;
            Vector3 p2 = _leaf.Vertices[3] + _leaf.PosOffset3M;

            CreateGlassLinePress(jsonGaldeVexData, _setting, p1, p2);

            // The test is on the leaf's TypeName. A ScreenLeaf gets a screen area inside its bead,
            // while a GlassLeaf gets the bead only.
            if (_leaf.TypeName == "ScreenLeaf")
            {
                CreateFlyScreen(jsonGaldeVexData, _setting, p1, p2);
            }

            // FoldLeaf passes false for all but the two inner leaves. Every other caller relies on
            // the default true.
            if (hasLockAndHinge)
            {
                CreateLockAndHinge(jsonGaldeVexData, _setting, p1M, p2M, _leaf);
            }
        }

        /// <summary>
        /// The screen area is the rectangle p1M..p2M inset by LinePressingWidthM on every side,
        /// listed top-left, top-right, bottom-right, bottom-left. With p1M (0,0), p2M (1,1.2) and
        /// width 0.02, the corners are (0.02,1.18), (0.98,1.18), (0.98,0.02), (0.02,0.02).
        /// </summary>
        private void CreateFlyScreen(JsonGaldeVexVectorData jsonGaldeVexData, JsonGaldeVexSetting _setting, Vector3 p1M, Vector3 p2M)
        {
            float width = VirtualCCHelper.LinePressingWidthM;
            JsonGaldeVexBar _value = new JsonGaldeVexBar(new Vector2(p1M.x + width, p2M.y - width), new Vector2(p2M.x - width, p2M.y - width),
              new Vector2(p2M.x - width, p1M.y + width), new Vector2(p1M.x + width, p1M.y + width));
            _value = TranSolraTro(_value, _setting);
            jsonGaldeVexData.screenArea.Add(_value.SolraTroString());
        }

        /// <summary>
        /// Rectangular bead: four trapezoid strips of width LinePressingWidthM inside p1M
        /// (lower-left) to p2M (upper-right). Their inner corners are cut at 45 degrees so the
        /// strips meet without overlapping. With p1M (0,0), p2M (1,1) and offset 0.02, the left
        /// strip is (0,1), (0.02,0.98), (0.02,0.02), (0,0). If p1M is not below and left of p2M,
        /// the strips fall outside the rectangle.
        /// </summary>
        private void CreateGlassLinePress(JsonGaldeVexVectorData jsonGaldeVexData, JsonGaldeVexSetting _setting, Vector3 p1M, Vector3 p2M)
        {
            float offset = VirtualCCHelper.LinePressingWidthM;

            JsonGaldeVexBar _value = new JsonGaldeVexBar(new Vector2(p1M.x, p2M.y), new Vector2(p1M.x + offset, p2M.y - offset), new Vector2(p1M.x + offset, p1M.y + offset), new Vector2(p1M.x, p1M.y));
            _value = TranSolraTro(_value, _setting);
            jsonGaldeVexData.barArea.Add(_value.SolraTroString());

            // Right strip, the mirror of the left one, on x from p2M.x - offset to p2M.x.
            _value = new JsonGaldeVexBar(new Vector2(p2M.x - offset, p2M.y - offset), new Vector2(p2M.x, p2M.y), new Vector2(p2M.x, p1M.y), new Vector2(p2M.x - offset, p1M.y + offset));
            _value = TranSolraTro(_value, _setting);
            jsonGaldeVexData.barArea.Add(_value.SolraTroString());

            // Top strip: the full outer top edge, then its two inner corners, which are shared
            // with the left and right strips.
            _value = new JsonGaldeVexBar(new Vector2(p1M.x, p2M.y), new Vector2(p2M.x, p2M.y), new Vector2(p2M.x - offset, p2M.y - offset), new Vector2(p1M.x + offset, p2M.y - offset));
            _value = TranSolraTro(_value, _setting);
            jsonGaldeVexData.barArea.Add(_value.SolraTroString());

            // Bottom strip, ending at the outer bottom edge from p2M back to p1M.
            _value = new JsonGaldeVexBar(new Vector2(p1M.x + offset, p1M.y + offset), new Vector2(p2M.x - offset, p1M.y + offset), new Vector2(p2M.x, p1M.y), new Vector2(p1M.x, p1M.y));
            _value = TranSolraTro(_value, _setting);
            jsonGaldeVexData.barArea.Add(_value.SolraTroString());
        }
        /// <summary>
        /// Three-sided bead for a triangular opening with base ends leftOut and rightOut and top
        /// topOut. The two upper edges are offset with GetLineDownPt and the base with GetLineUpPt,
        /// each by LinePressingWidthM. Intersecting neighbouring offset lines gives the three inner
        /// corners, and each strip is an outer edge plus its two inner corners.
        /// </summary>
        private void CreateGlassLinePress(JsonGaldeVexVectorData jsonGaldeVexData, JsonGaldeVexSetting _setting, Vector2 leftOut, Vector2 topOut, Vector2 rightOut)
        {
            float offset = VirtualCCHelper.LinePressingWidthM;
            // topLineDown marks edge leftOut-topOut, rightLineDown edge topOut-rightOut and
            // leftLineUp the base leftOut-rightOut. Each line is given by its two offset end
            // points.
            Vector2 topLineDown1 = VirtualCCHelper.GetLineDownPt(leftOut, topOut, leftOut, offset);
            Vector2 topLineDown2 = VirtualCCHelper.GetLineDownPt(leftOut, topOut, topOut, offset);
            Vector2 rightLineDown1 = VirtualCCHelper.GetLineDownPt(topOut, rightOut, topOut, offset);
            Vector2 rightLineDown2 = VirtualCCHelper.GetLineDownPt(topOut, rightOut, rightOut, offset);
            Vector2 leftLineUp1 = VirtualCCHelper.GetLineUpPt(leftOut, rightOut, leftOut, offset);
            Vector2 leftLineUp2 = VirtualCCHelper.GetLineUpPt(leftOut, rightOut, rightOut, offset);
            Vector2 leftTopIn = VirtualCCHelper.GetIntersection(topLineDown1, topLineDown2, leftLineUp1, leftLineUp2);
            Vector2 topRightIn = VirtualCCHelper.GetIntersection(topLineDown1, topLineDown2, rightLineDown1, rightLineDown2);
            Vector2 rightLeftIn = VirtualCCHelper.GetIntersection(leftLineUp1, leftLineUp2, rightLineDown1, rightLineDown2);
            // value1 is the upper-left edge, value2 the upper-right edge and value3 the base.
            // leftTopIn is the inner corner near leftOut, topRightIn the one near topOut and
            // rightLeftIn the one near rightOut.
            JsonGaldeVexBar _value1 = new JsonGaldeVexBar(leftOut, topOut, topRightIn, leftTopIn);
            JsonGaldeVexBar _value2 = new JsonGaldeVexBar(topOut, rightOut, rightLeftIn, topRightIn);
            JsonGaldeVexBar _value3 = new JsonGaldeVexBar(leftTopIn, rightLeftIn, rightOut, leftOut);
            _value1 = TranSolraTro(_value1, _setting);
            _value2 = TranSolraTro(_value2, _setting);
            _value3 = TranSolraTro(_value3, _setting);
            jsonGaldeVexData.barArea.Add(_value1.SolraTroString());
            jsonGaldeVexData.barArea.Add(_value2.SolraTroString());
            jsonGaldeVexData.barArea.Add(_value3.SolraTroString());
        }

        /// <summary>
        /// Four-sided bead for a quadrilateral whose edges may slope, since its inner corners come
        /// from intersecting offset lines rather than from adding the width to x and y. Corners are
        /// taken in the order top-left, top-right, bottom-right, bottom-left. Every caller in the
        /// second pass passes glass vertices 1, 3, 2, 0 in that order.
        /// </summary>
        private void CreateGlassLinePress(JsonGaldeVexVectorData jsonGaldeVexData, Vector2 leftUpOut, Vector2 rightUpOut, Vector2 rightDownOut, Vector2 leftDownOut)
        {
            JsonGaldeVexSetting _setting = jsonGaldeVexData.setting;
            float width = VirtualCCHelper.LinePressingWidthM;
            // The top and right edges are offset with GetLineDownPt and the bottom and left edges
            // with GetLineUpPt, all by LinePressingWidthM.
            Vector2 topLineDown1 = VirtualCCHelper.GetLineDownPt(leftUpOut, rightUpOut, leftUpOut, width);
            Vector2 topLineDown2 = VirtualCCHelper.GetLineDownPt(leftUpOut, rightUpOut, rightUpOut, width);
            Vector2 rightLineDown1 = VirtualCCHelper.GetLineDownPt(rightUpOut, rightDownOut, rightUpOut, width);
            Vector2 rightLineDown2 = VirtualCCHelper.GetLineDownPt(rightUpOut, rightDownOut, rightDownOut, width);
            Vector2 bottomLineUp1 = VirtualCCHelper.GetLineUpPt(leftDownOut, rightDownOut, leftDownOut, width);
            Vector2 bottomLineUp2 = VirtualCCHelper.GetLineUpPt(leftDownOut, rightDownOut, rightDownOut, width);
            Vector2 leftLineUp1 = VirtualCCHelper.GetLineUpPt(leftUpOut, leftDownOut, leftUpOut, width);
            Vector2 leftLineUp2 = VirtualCCHelper.GetLineUpPt(leftUpOut, leftDownOut, leftDownOut, width);

            // Each inner corner is where the offset lines of its two edges cross. For example,
            // leftUpIn comes from the top and left lines.
            Vector2 leftUpIn = VirtualCCHelper.GetIntersection(topLineDown1, topLineDown2, leftLineUp1, leftLineUp2);
            Vector2 rightUpIn = VirtualCCHelper.GetIntersection(topLineDown1, topLineDown2, rightLineDown1, rightLineDown2);
            Vector2 rightDownIn = VirtualCCHelper.GetIntersection(bottomLineUp1, bottomLineUp2, rightLineDown1, rightLineDown2);
            Vector2 leftDownIn = VirtualCCHelper.GetIntersection(leftLineUp1, leftLineUp2, bottomLineUp1, bottomLineUp2);

            // The strips are left (value1), right (value2), top (value3) and bottom (value4). Each
            // is an outer edge plus the two inner corners on it.
            JsonGaldeVexBar _value1 = new JsonGaldeVexBar(leftUpOut, leftUpIn, leftDownIn, leftDownOut);
            JsonGaldeVexBar _value2 = new JsonGaldeVexBar(rightUpIn, rightUpOut, rightDownOut, rightDownIn);
            JsonGaldeVexBar _value3 = new JsonGaldeVexBar(leftUpOut, rightUpOut, rightUpIn, leftUpIn);
            JsonGaldeVexBar _value4 = new JsonGaldeVexBar(leftDownIn, rightDownIn, rightDownOut, leftDownOut);
            _value1 = TranSolraTro(_value1, _setting);
            _value2 = TranSolraTro(_value2, _setting);
            _value3 = TranSolraTro(_value3, _setting);
            _value4 = TranSolraTro(_value4, _setting);
            jsonGaldeVexData.barArea.Add(_value1.SolraTroString());
            jsonGaldeVexData.barArea.Add(_value2.SolraTroString());
            jsonGaldeVexData.barArea.Add(_value3.SolraTroString());
            jsonGaldeVexData.barArea.Add(_value4.SolraTroString());
        }

        /// <summary>
        /// Places one lock rectangle in lockArea and two hinge rectangles in hingeArea from the
        /// rectangle p1m..p2m and the leaf's open way. Left-opening ways put the lock on the right
        /// side, inset by half of _frame.LeafWidthM at mid-height. Their hinges sit just outside
        /// the left edge at 80% and 20% of the height, and right-opening ways mirror this.
        /// </summary>
        private void CreateLockAndHinge(JsonGaldeVexVectorData jsonGaldeVexData, JsonGaldeVexSetting _setting, Vector2 p1m, Vector2 p2m, LeafInLeaf _leaf)
        {
            float lock_halfWidth = VirtualCCHelper.LockHalfWidthM;
            float lock_halfLength = VirtualCCHelper.LockHalfLengthM;
            float hinge_halfWidth = VirtualCCHelper.HingeHalfWidthM;
            float hinge_halfLength = VirtualCCHelper.HingeHalfLengthM;
            // ptL is the lock centre and ptH1 and ptH2 are the hinge centres. lw/ll and hw/hl are
            // the half sizes in x and y actually used. Some branches swap the configured width and
            // length between x and y.
            Vector2 ptL = Vector2.zero;
            float lw = 0;
            float ll = 0;
            Vector2 ptH1 = Vector2.zero;
            Vector2 ptH2 = Vector2.zero;
            float hw = 0;
            float hl = 0;
            // An open way not covered by the four branches leaves every centre at (0,0) and every
            // half size at 0. Three zero-size rectangles at the origin are still appended.
            if (_leaf.LeafOpenWay == LeafOpenWay.InwardLeft || _leaf.LeafOpenWay == LeafOpenWay.OutwardLeft || _leaf.LeafOpenWay == LeafOpenWay.InwardLeftDown || _leaf.LeafOpenWay == LeafOpenWay.OutwardLeftUp)
            {
                // With p1m (0,0), p2m (0.6,1.2), LeafWidthM 0.07 and InwardLeft, the lock centre
                // is (0.565, 0.6). The hinge centres are (-hinge_halfWidth, 0.96) and
                // (-hinge_halfWidth, 0.24).
                ptL = new Vector2(p2m.x - _leaf._frame.LeafWidthM * 0.5f, 0.5f * (p1m.y + p2m.y));
                lw = lock_halfWidth;
                ll = lock_halfLength;
                // The hinge centres are set hinge_halfWidth outside the edge, so each hinge
                // rectangle spans x from p1m.x - 2 * hinge_halfWidth to p1m.x, touching the left
                // edge.
                ptH1 = new Vector2(p1m.x - hinge_halfWidth, p1m.y + 0.8f * (p2m.y - p1m.y));
                ptH2 = new Vector2(p1m.x - hinge_halfWidth, p1m.y + 0.2f * (p2m.y - p1m.y));
                hw = hinge_halfWidth;
                hl = hinge_halfLength;
            }
            else if (_leaf.LeafOpenWay == LeafOpenWay.InwardRight || _leaf.LeafOpenWay == LeafOpenWay.OutwardRight || _leaf.LeafOpenWay == LeafOpenWay.InwardRightDown || _leaf.LeafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                ptL = new Vector2(p1m.x + _leaf._frame.LeafWidthM * 0.5f, 0.5f * (p1m.y + p2m.y));
                lw = lock_halfWidth;
                ll = lock_halfLength;
                ptH1 = new Vector2(p2m.x + hinge_halfWidth, p1m.y + 0.8f * (p2m.y - p1m.y));
                ptH2 = new Vector2(p2m.x + hinge_halfWidth, p1m.y + 0.2f * (p2m.y - p1m.y));
                hw = hinge_halfWidth;
                hl = hinge_halfLength;
            }
            else if (_leaf.LeafOpenWay == LeafOpenWay.OutwardUp)
            {
                // OutwardUp puts the lock half a leaf width above the bottom edge at mid-width,
                // and the hinges above the top edge at 20% and 80% of the width. Length and width
                // are swapped so the rectangles run along x.
                ptL = new Vector2(0.5f * (p1m.x + p2m.x), p1m.y + _leaf._frame.LeafWidthM * 0.5f);
                lw = lock_halfLength;
                ll = lock_halfWidth;
                ptH1 = new Vector2(p1m.x + 0.2f * (p2m.x - p1m.x), p2m.y + hinge_halfWidth);
                ptH2 = new Vector2(p1m.x + 0.8f * (p2m.x - p1m.x), p2m.y + hinge_halfWidth);
                hw = hinge_halfLength;
                hl = hinge_halfWidth;
            }
            else if (_leaf.LeafOpenWay == LeafOpenWay.InwardDown)
            {
                // InwardDown mirrors OutwardUp: the lock sits half a leaf width below the top
                // edge, and the hinges below the bottom edge.
                ptL = new Vector2(0.5f * (p1m.x + p2m.x), p2m.y - _leaf._frame.LeafWidthM * 0.5f);
                lw = lock_halfLength;
                ll = lock_halfWidth;
                ptH1 = new Vector2(p1m.x + 0.2f * (p2m.x - p1m.x), p1m.y - hinge_halfWidth);
                ptH2 = new Vector2(p1m.x + 0.8f * (p2m.x - p1m.x), p1m.y - hinge_halfWidth);
                hw = hinge_halfLength;
                hl = hinge_halfWidth;
            }

            // The corners are centre ± (lw, ll), listed top-left, top-right, bottom-right,
            // bottom-left with y up. lw is the half size in x and ll the half size in y.
            JsonGaldeVexRectangle _value = new JsonGaldeVexRectangle(ptL + new Vector2(-lw, ll), ptL + new Vector2(lw, ll),
              ptL + new Vector2(lw, -ll), ptL + new Vector2(-lw, -ll));
            _value = TranSolraTro(_value, _setting);
            jsonGaldeVexData.lockArea.Add(_value.SolraTroString());

            // Both hinge rectangles use the same corner pattern as the lock, around ptH1 and then
            // ptH2.
            _value = new JsonGaldeVexRectangle(ptH1 + new Vector2(-hw, hl), ptH1 + new Vector2(hw, hl),
             ptH1 + new Vector2(hw, -hl), ptH1 + new Vector2(-hw, -hl));
            _value = TranSolraTro(_value, _setting);
            jsonGaldeVexData.hingeArea.Add(_value.SolraTroString());

            _value = new JsonGaldeVexRectangle(ptH2 + new Vector2(-hw, hl), ptH2 + new Vector2(hw, hl),
               ptH2 + new Vector2(hw, -hl), ptH2 + new Vector2(-hw, -hl));
            _value = TranSolraTro(_value, _setting);
            jsonGaldeVexData.hingeArea.Add(_value.SolraTroString());
        }

        /// <summary>
        /// Same placement as the LeafInLeaf overload, for a plain Leaf. The two bodies are
        /// identical apart from the parameter type, so a change to the placement rules has to be
        /// made in both.
        /// </summary>
        private void CreateLockAndHinge(JsonGaldeVexVectorData jsonGaldeVexData, JsonGaldeVexSetting _setting, Vector2 p1m, Vector2 p2m, Leaf _leaf)
        {
            float lock_halfWidth = VirtualCCHelper.LockHalfWidthM;
            float lock_halfLength = VirtualCCHelper.LockHalfLengthM;
            float hinge_halfWidth = VirtualCCHelper.HingeHalfWidthM;
            float hinge_halfLength = VirtualCCHelper.HingeHalfLengthM;
            Vector2 ptL = Vector2.zero;
            float lw = 0;
            float ll = 0;
            Vector2 ptH1 = Vector2.zero;
            Vector2 ptH2 = Vector2.zero;
            float hw = 0;
            float hl = 0;
            if (_leaf.LeafOpenWay == LeafOpenWay.InwardLeft || _leaf.LeafOpenWay == LeafOpenWay.OutwardLeft || _leaf.LeafOpenWay == LeafOpenWay.InwardLeftDown || _leaf.LeafOpenWay == LeafOpenWay.OutwardLeftUp)
            {
                ptL = new Vector2(p2m.x - _leaf._frame.LeafWidthM * 0.5f, 0.5f * (p1m.y + p2m.y));
                lw = lock_halfWidth;
                ll = lock_halfLength;
                ptH1 = new Vector2(p1m.x - hinge_halfWidth, p1m.y + 0.8f * (p2m.y - p1m.y));
                ptH2 = new Vector2(p1m.x - hinge_halfWidth, p1m.y + 0.2f * (p2m.y - p1m.y));
                hw = hinge_halfWidth;
                hl = hinge_halfLength;
            }
            else if (_leaf.LeafOpenWay == LeafOpenWay.InwardRight || _leaf.LeafOpenWay == LeafOpenWay.OutwardRight || _leaf.LeafOpenWay == LeafOpenWay.InwardRightDown || _leaf.LeafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                ptL = new Vector2(p1m.x + _leaf._frame.LeafWidthM * 0.5f, 0.5f * (p1m.y + p2m.y));
                lw = lock_halfWidth;
                ll = lock_halfLength;
                ptH1 = new Vector2(p2m.x + hinge_halfWidth, p1m.y + 0.8f * (p2m.y - p1m.y));
                ptH2 = new Vector2(p2m.x + hinge_halfWidth, p1m.y + 0.2f * (p2m.y - p1m.y));
                hw = hinge_halfWidth;
                hl = hinge_halfLength;
            }
            else if (_leaf.LeafOpenWay == LeafOpenWay.OutwardUp)
            {
                ptL = new Vector2(0.5f * (p1m.x + p2m.x), p1m.y + _leaf._frame.LeafWidthM * 0.5f);
                lw = lock_halfLength;
                ll = lock_halfWidth;
                ptH1 = new Vector2(p1m.x + 0.2f * (p2m.x - p1m.x), p2m.y + hinge_halfWidth);
                ptH2 = new Vector2(p1m.x + 0.8f * (p2m.x - p1m.x), p2m.y + hinge_halfWidth);
                hw = hinge_halfLength;
                hl = hinge_halfWidth;
            }
            else if (_leaf.LeafOpenWay == LeafOpenWay.InwardDown)
            {
                ptL = new Vector2(0.5f * (p1m.x + p2m.x), p2m.y - _leaf._frame.LeafWidthM * 0.5f);
                lw = lock_halfLength;
                ll = lock_halfWidth;
                ptH1 = new Vector2(p1m.x + 0.2f * (p2m.x - p1m.x), p1m.y - hinge_halfWidth);
                ptH2 = new Vector2(p1m.x + 0.8f * (p2m.x - p1m.x), p1m.y - hinge_halfWidth);
                hw = hinge_halfLength;
                hl = hinge_halfWidth;
            }

            JsonGaldeVexRectangle _value = new JsonGaldeVexRectangle(ptL + new Vector2(-lw, ll), ptL + new Vector2(lw, ll),
              ptL + new Vector2(lw, -ll), ptL + new Vector2(-lw, -ll));
            _value = TranSolraTro(_value, _setting);
            jsonGaldeVexData.lockArea.Add(_value.SolraTroString());

            _value = new JsonGaldeVexRectangle(ptH1 + new Vector2(-hw, hl), ptH1 + new Vector2(hw, hl),
             ptH1 + new Vector2(hw, -hl), ptH1 + new Vector2(-hw, -hl));
            _value = TranSolraTro(_value, _setting);
            jsonGaldeVexData.hingeArea.Add(_value.SolraTroString());

            _value = new JsonGaldeVexRectangle(ptH2 + new Vector2(-hw, hl), ptH2 + new Vector2(hw, hl),
               ptH2 + new Vector2(hw, -hl), ptH2 + new Vector2(-hw, -hl));
            _value = TranSolraTro(_value, _setting);
            jsonGaldeVexData.hingeArea.Add(_value.SolraTroString());
        }

        /// <summary>
        /// Normalises the four corners in place and returns the same object. Callers reassign the
        /// result, which works whether the type is a class or a struct. x' = (x - minX) /
        /// (totalWidth / 1000), then RoundM rounds, ToString(MAccuracy) fixes the digits and
        /// float.Parse reads the value back. Both the formatting and the parsing use the current
        /// culture, so the round trip is consistent.
        /// </summary>
        private JsonGaldeVexBar TranSolraTro(JsonGaldeVexBar _value, JsonGaldeVexSetting _setting)
        {
            // y is flipped: y' = 1 - y / (totalHeight / 1000). Example: minX 0.2 and totalWidth
            // 1500 map x 0.95 to 0.5. totalHeight 1200 maps y 0.3 to 0.75, so y 0 becomes 1 and y
            // 1.2 becomes 0.
            _value.p1 = new Vector2(
                float.Parse(VirtualCCHelper.RoundM((_value.p1.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p1.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p2 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p2.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p2.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p3 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p3.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p3.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p4 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p4.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p4.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            return _value;
        }
        /// <summary>
        /// Same mapping for the five points of an arc bar, the centre among them. Since x and y are
        /// divided by different totals, distances between points are not preserved unless the width
        /// and height are equal.
        /// </summary>
        private JsonGaldeVexArcBar TranSolraTro(JsonGaldeVexArcBar _value, JsonGaldeVexSetting _setting)
        {
            _value.p1 = new Vector2(
                float.Parse(VirtualCCHelper.RoundM((_value.p1.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p1.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p2 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p2.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p2.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p3 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p3.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p3.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p4 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p4.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p4.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p5 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p5.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p5.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            return _value;
        }
        /// <summary>
        /// Maps the contour points one by one with the same formula as the bar overload.
        /// </summary>
        private ShelterPt TranSolraTro(ShelterPt _value, JsonGaldeVexSetting _setting)
        {
            for (int i = 0; i < _value.ptList.Count; ++i)
            {
                // Vector2 is a struct, so each element is read, converted and written back by
                // index rather than changed in place.
                Vector2 point= _value.ptList[i];
                _value.ptList[i] = new Vector2(
                    float.Parse(VirtualCCHelper.RoundM((point.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                    float.Parse(VirtualCCHelper.RoundM(1 - point.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            }
            return _value;
        }
        /// <summary>
        /// Same four-point mapping, used for the lock and hinge rectangles.
        /// </summary>
        private JsonGaldeVexRectangle TranSolraTro(JsonGaldeVexRectangle _value, JsonGaldeVexSetting _setting)
        {
            _value.p1 = new Vector2(
                 float.Parse(VirtualCCHelper.RoundM((_value.p1.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p1.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p2 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p2.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p2.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p3 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p3.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p3.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p4 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p4.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p4.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            return _value;
        }
        /// <summary>
        /// Same mapping extended to the seven points of a JsonKFrameArc.
        /// </summary>
        private JsonKFrameArc TranSolraTro(JsonKFrameArc _value, JsonGaldeVexSetting _setting)
        {
            _value.p1 = new Vector2(
                 float.Parse(VirtualCCHelper.RoundM((_value.p1.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p1.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p2 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p2.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p2.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p3 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p3.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p3.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p4 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p4.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p4.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p5 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p5.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p5.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p6 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p6.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p6.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            _value.p7 = new Vector2(float.Parse(VirtualCCHelper.RoundM((_value.p7.x - minX) / MMToM(_setting.totalWidth)).ToString(VirtualCCHelper.MAccuracy)),
                float.Parse(VirtualCCHelper.RoundM(1 - _value.p7.y / MMToM(_setting.totalHeight)).ToString(VirtualCCHelper.MAccuracy)));
            return _value;
        }

        /// <summary>
        /// Divides by 1000: the setting's totals, built by multiplying the extents by 1000, come
        /// back here as 1500 becoming 1.5.
        /// </summary>
        public float MMToM(float _value)
        {
            return _value * 0.001f;
        }

        /// <summary>
        /// Multiplies by 1000, so 1.5 becomes 1500.
        /// </summary>
        public float MToMM(float _value)
        {
            return _value * 1000f;
        }

        /// <summary>
        /// Maps a point to millimetres with y measured down from the top: x' = x * 1000 and y' =
        /// totalHeight - y * 1000. With totalHeight 1200, (0.3, 0.2) becomes (300, 1000). Unlike
        /// the other overloads, it neither subtracts minX nor normalises.
        /// </summary>
        private Vector2 TranSolraTro(Vector2 _value, JsonGaldeVexSetting _setting)
        {

            return new Vector2(_value.x * 1000f, _setting.totalHeight - _value.y * 1000f);
        }
    }
}
