/*
 * Divides the cell under a release into equal parts with bars. The button only stores the command
 * type. In LateUpdate a hit reported by CCOpeEleView.FrameClicked is resolved to a cell with
 * Frame.GetCell, and Count minus one BarParameters are raised at evenly spaced positions across
 * that cell.
 */
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms uniform bar division: a release inside a frame cell divides that cell into
    /// Count equal parts with horizontal (Create_HBar) or vertical (Create_VBar) bars.
    /// </summary>
    public class CCOpeEleUniformView : View
    {
        public CommandType type;
        /// <summary>
        /// Number of equal parts. With 2 there is one bar in the middle; with 1 or less the loop
        /// never runs and nothing is dispatched.
        /// </summary>
        public int Count = 2;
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
            Vector2 cellP1M;
            Vector2 cellP2M;
            if (!CCOpeEleView.FrameClicked(type, out ownID, out frame, out worldPos) ||
                !frame.GetCell(new Vector2(worldPos.x, worldPos.y), out cellP1M, out cellP2M))
                return;
            // Only Create_HBar gives horizontal bars; every other type splits along x.
            bool horizontal = type == CommandType.Create_HBar;
            for (int i = 1; i < Count; i++)
            {
                Vector3 pos = worldPos;
                if (horizontal)
                    pos.y = Mathf.Lerp(cellP1M.y, cellP2M.y, (float)i / Count);
                else
                    pos.x = Mathf.Lerp(cellP1M.x, cellP2M.x, (float)i / Count);
                ClickSignal.Dispatch(new BarParameter(type, ownID, frame, Input.mousePosition, pos,
                    horizontal ? BarPosition.Horizental : BarPosition.Vertical));
            }
        }
    }
}
