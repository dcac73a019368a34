/*
 * Edits a circular-arch frame, and shares its static Show and Build with the label panel. Refresh
 * writes wall height and arc height as text. Submit parses both back into an Update_FrameCA
 * parameter and dispatches it. PreData holds the frame's present points, join type and bar modes,
 * and CurrentData changes only the two edited heights.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a circular-arch frame: wall height and ArcHeight in millimetres.
    /// </summary>
    public class CCUIFrameCAView : CCUIPanelView
    {
        public Signal<UIFrameCAParameter> ClickSignal = new Signal<UIFrameCAParameter>();
        public InputField WallHeightInput;
        public InputField ArcHeightInput;
        private FrameCA frameCA;

        public void SetFrame(FrameCA frameCA)
        {
            this.frameCA = frameCA;
        }

        public void Refresh()
        {
            Show(frameCA, WallHeightInput, ArcHeightInput);
        }

        protected override void Submit()
        {
            ClickSignal.Dispatch(Build(frameCA, WallHeightInput, ArcHeightInput));
        }

        // Shared with CCUIFrameCAAncillaryView.
        internal static void Show(FrameCA frame, InputField wallHeight, InputField arcHeight)
        {
            wallHeight.text = frame.WallHeightMM.ToString();
            arcHeight.text = frame.ArcHeightMM.ToString();
        }

        /// <summary>
        /// Throws through Number when either input is not a number, so nothing reaches ClickSignal.
        /// </summary>
        internal static UIFrameCAParameter Build(FrameCA frame, InputField wallHeight, InputField arcHeight)
        {
            UIFrameCAParameter para = new UIFrameCAParameter { type = CommandType.Update_FrameCA, FrameCA = frame, TargetID = frame.OwnID };
            para.PreData = new UIFrameCAParaDetile
            {
                WallHeightMM = frame.WallHeightMM, P1MM = frame.P1MM, P2MM = frame.P2MM, BarJonType = frame.FrameBarJoinType,
                ArcHeightMM = frame.ArcHeightMM, hBarInfoModeEnum = frame.HBarInfoMode, vBarInfoModeEnum = frame.VBarInfoMode
            };
            // Starting from PreData keeps P1MM, P2MM, join type and bar modes as they are; only
            // the two heights below change.
            para.CurrentData = para.PreData;
            para.CurrentData.WallHeightMM = Number(wallHeight);
            para.CurrentData.ArcHeightMM = Number(arcHeight);
            return para;
        }
    }
}
