/*
 * Edits a sloped-top frame's wall height, top width and side heights. The static Show and Build
 * hold the field logic, and the dimension-label panel uses them too. Build snapshots the frame's
 * geometry, join types and bar info modes as PreData. It then takes only the four entered values
 * into CurrentData, leaving the rest unchanged, and returns an Update_FrameBEW parameter.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a sloped-top frame: wall height, top width and side heights in millimetres.
    /// </summary>
    public class CCUIFrameBEWView : CCUIPanelView
    {
        public Signal<UIFrameBEWParameter> ClickSignal = new Signal<UIFrameBEWParameter>();
        public InputField WallHeightInput;
        public InputField BEWWidthInput;
        public InputField LeftHeightInput;
        public InputField RightHeightInput;
        private FrameBEW frameBEW;

        public void SetFrame(FrameBEW frameBEW)
        {
            this.frameBEW = frameBEW;
        }

        public void Refresh()
        {
            // Fills the inputs through the shared Show, so both panels display the same values.
            Show(frameBEW, WallHeightInput, BEWWidthInput, LeftHeightInput, RightHeightInput);
        }

        protected override void Submit()
        {
            // The same Build the dimension-label panel uses, so both send identical parameters.
            ClickSignal.Dispatch(Build(frameBEW, WallHeightInput, BEWWidthInput, LeftHeightInput, RightHeightInput));
        }

        // Shared with CCUIFrameBEWAncillaryView.
        internal static void Show(FrameBEW frame, InputField wallHeight, InputField bewWidth, InputField leftHeight, InputField rightHeight)
        {
            wallHeight.text = frame.WallHeightMM.ToString();
            bewWidth.text = frame.BEWWidthMM.ToString();
            leftHeight.text = frame.LeftHeightMM.ToString();
            rightHeight.text = frame.RightHeightMM.ToString();
        }

        /// <summary>
        /// Used by both BEW panels. It reads only the four inputs; P1MM, P2MM, join types and bar
        /// info modes come from the frame itself.
        /// </summary>
        internal static UIFrameBEWParameter Build(FrameBEW frame, InputField wallHeight, InputField bewWidth, InputField leftHeight, InputField rightHeight)
        {
            UIFrameBEWParameter para = new UIFrameBEWParameter { type = CommandType.Update_FrameBEW, FrameBEW = frame, TargetID = frame.OwnID };
            para.PreData = new UIFrameBEWParaDetile
            {
                WallHeightMM = frame.WallHeightMM, P1MM = frame.P1MM, P2MM = frame.P2MM, BarJonType = frame.FrameBarJoinType,
                QuaDrangleBarJoinType = frame.QuaDrangleBarJoinType, BEWWidthMM = frame.BEWWidthMM, LeftHeightMM = frame.LeftHeightMM,
                RightHeightMM = frame.RightHeightMM, hBarInfoModeEnum = frame.HBarInfoMode, vBarInfoModeEnum = frame.VBarInfoMode
            };
            // CurrentData starts from the PreData values, so fields without an input keep the
            // frame's current values.
            para.CurrentData = para.PreData;
            // Each value is taken as entered, with no rounding, unlike the integer fields of other
            // panels.
            para.CurrentData.WallHeightMM = Number(wallHeight);
            para.CurrentData.BEWWidthMM = Number(bewWidth);
            para.CurrentData.LeftHeightMM = Number(leftHeight);
            para.CurrentData.RightHeightMM = Number(rightHeight);
            return para;
        }
    }
}
