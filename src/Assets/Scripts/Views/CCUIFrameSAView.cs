/*
 * Edits a segment-arch frame, and shares its static Show and Build with the label panel. Refresh
 * writes wall height and arc height as text. Submit parses them into an Update_FrameSA parameter
 * and dispatches it. PreData carries the frame's present values, and CurrentData replaces only the
 * two heights while points, join type and bar modes pass through.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a segment-arch frame: wall height and ArcHeight in millimetres.
    /// </summary>
    public class CCUIFrameSAView : CCUIPanelView
    {
        public Signal<UIFrameSAParameter> ClickSignal = new Signal<UIFrameSAParameter>();
        public InputField WallHeightInput;
        public InputField ArcHeightInput;
        private FrameSA frameSA;

        public void SetFrame(FrameSA frameSA)
        {
            this.frameSA = frameSA;
        }

        public void Refresh()
        {
            Show(frameSA, WallHeightInput, ArcHeightInput);
        }

        protected override void Submit()
        {
            ClickSignal.Dispatch(Build(frameSA, WallHeightInput, ArcHeightInput));
        }

        // Shared with CCUIFrameSAAncillaryView.
        internal static void Show(FrameSA frame, InputField wallHeight, InputField arcHeight)
        {
            wallHeight.text = frame.WallHeightMM.ToString();
            arcHeight.text = frame.ArcHeightMM.ToString();
        }

        /// <summary>
        /// Throws through Number when either input is not a number, so Submit dispatches nothing.
        /// </summary>
        internal static UIFrameSAParameter Build(FrameSA frame, InputField wallHeight, InputField arcHeight)
        {
            UIFrameSAParameter para = new UIFrameSAParameter { type = CommandType.Update_FrameSA, FrameSA = frame, TargetID = frame.OwnID };
            para.PreData = new UIFrameSAParaDetile
            {
                WallHeightMM = frame.WallHeightMM, P1MM = frame.P1MM, P2MM = frame.P2MM, BarJonType = frame.FrameBarJoinType,
                ArcHeightMM = frame.ArcHeightMM, hBarInfoModeEnum = frame.HBarInfoMode, vBarInfoModeEnum = frame.VBarInfoMode
            };
            // Fields with no input, such as P1MM and P2MM, keep PreData's values in CurrentData.
            para.CurrentData = para.PreData;
            para.CurrentData.WallHeightMM = Number(wallHeight);
            para.CurrentData.ArcHeightMM = Number(arcHeight);
            return para;
        }
    }
}
