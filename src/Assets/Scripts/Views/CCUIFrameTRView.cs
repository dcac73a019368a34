/*
 * Edits a triangle-roof frame, and shares its static Show and Build with the label panel. Refresh
 * writes wall height and TriagnelHeightMM as text. Submit parses them into an Update_FrameTR
 * parameter and dispatches it. PreData records the frame's present values, and CurrentData
 * replaces only the two heights.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a triangle-roof frame: wall height and TriagnelHeight in millimetres.
    /// </summary>
    public class CCUIFrameTRView : CCUIPanelView
    {
        public Signal<UIFrameTRParameter> ClickSignal = new Signal<UIFrameTRParameter>();
        public InputField WallHeightInput;
        public InputField TriangleHeightInput;
        private FrameTR frameTR;

        public void SetFrame(FrameTR frameTR)
        {
            this.frameTR = frameTR;
        }

        public void Refresh()
        {
            Show(frameTR, WallHeightInput, TriangleHeightInput);
        }

        protected override void Submit()
        {
            ClickSignal.Dispatch(Build(frameTR, WallHeightInput, TriangleHeightInput));
        }

        // Shared with CCUIFrameTRAncillaryView.
        internal static void Show(FrameTR frame, InputField wallHeight, InputField triangleHeight)
        {
            wallHeight.text = frame.WallHeightMM.ToString();
            triangleHeight.text = frame.TriagnelHeightMM.ToString();
        }

        /// <summary>
        /// Throws through Number when either input is not a number, so nothing is dispatched.
        /// </summary>
        internal static UIFrameTRParameter Build(FrameTR frame, InputField wallHeight, InputField triangleHeight)
        {
            UIFrameTRParameter para = new UIFrameTRParameter { type = CommandType.Update_FrameTR, FrameTR = frame, TargetID = frame.OwnID };
            para.PreData = new UIFrameTRParaDetile
            {
                WallHeightMM = frame.WallHeightMM, P1MM = frame.P1MM, P2MM = frame.P2MM, BarJonType = frame.FrameBarJoinType,
                TriagnelHeightMM = frame.TriagnelHeightMM, hBarInfoModeEnum = frame.HBarInfoMode, vBarInfoModeEnum = frame.VBarInfoMode
            };
            // Points, join type and bar modes stay as in PreData; only the heights below change.
            para.CurrentData = para.PreData;
            para.CurrentData.WallHeightMM = Number(wallHeight);
            para.CurrentData.TriagnelHeightMM = Number(triangleHeight);
            return para;
        }
    }
}
