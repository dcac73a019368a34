/*
 * Fills every cell of a released-on frame with glass in one action. The button only records the
 * command type. LateUpdate does the work once CCOpeEleView.FrameClicked reports a hit for that
 * type: it samples one point per gap between the frame's sorted inner edges and mullions. Each
 * point is resolved to a cell with Frame.GetCell, and each distinct cell gives one GlassParameter
 * on ClickSignal.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms uniform glass filling: a release inside a frame puts glass into each of its cells.
    /// </summary>
    public class CCOpeEleUniformGlassView : View
    {
        /// <summary>
        /// The button writes this to VirtualCCHelper.CmdType, and it is also the type passed to
        /// FrameClicked and to every GlassParameter.
        /// </summary>
        public CommandType type;
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();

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
            // Without a reported hit nothing happens this frame; with one, ownID, frame and
            // worldPos are filled for the loop below.
            if (!CCOpeEleView.FrameClicked(type, out ownID, out frame, out worldPos))
                return;
            // The cells lie between the inner edges and the mullions; one point between each pair of lines finds them all.
            List<float> xs = frame.MullionList.Where(x => x.BarPosition != BarPosition.Horizental).Select(x => x.P1M.x)
                .Concat(new[] { frame.InnerP1M.x, frame.InnerP2M.x }).OrderBy(x => x).ToList();
            // Example: inner y from 0 to 1.5 with one horizontal mullion at 0.6 gives ys 0, 0.6
            // and 1.5, so rows are sampled at 0.3 and 1.05.
            List<float> ys = frame.MullionList.Where(x => x.BarPosition == BarPosition.Horizental).Select(x => x.P1M.y)
                .Concat(new[] { frame.InnerP1M.y, frame.InnerP2M.y }).OrderBy(y => y).ToList();
            HashSet<Vector2> cells = new HashSet<Vector2>();
            for (int i = 1; i < xs.Count; i++)
            {
                for (int j = 1; j < ys.Count; j++)
                {
                    Vector2 cellP1M;
                    Vector2 cellP2M;
                    Vector2 pt = new Vector2((xs[i - 1] + xs[i]) * 0.5f, (ys[j - 1] + ys[j]) * 0.5f);
                    // A cell spanning several gaps is hit by more than one sample point. Keying
                    // the set by the sum of its corners lets each cell be dispatched once.
                    if (frame.GetCell(pt, out cellP1M, out cellP2M) && cells.Add(cellP1M + cellP2M))
                    {
                        // The glass is placed at the cell centre, at the depth of the release
                        // point.
                        Vector3 center = new Vector3((cellP1M.x + cellP2M.x) * 0.5f, (cellP1M.y + cellP2M.y) * 0.5f, worldPos.z);
                        // Every cell's parameter carries the same screen position, the one at the
                        // time of the release.
                        ClickSignal.Dispatch(new GlassParameter(type, ownID, frame, Input.mousePosition, center));
                    }
                }
            }
        }
    }
}
