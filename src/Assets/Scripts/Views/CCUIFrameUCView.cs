/*
 * Edits a frame with four unfilled corners. Refresh writes the frame's size and wall height, and
 * for each corner its kind name plus width and height in millimetres. Submit reads the inputs back
 * into an Update_FrameUC parameter and dispatches it on ClickSignal. PreData holds the frame's
 * present values and CurrentData holds the typed ones. The two Corner overloads build the same
 * corner detail, one from a live corner and one from three inputs, both in metres.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a frame with unfilled corners: size, wall height, and each corner's kind (None, Rectangle or
    /// Bevel), width and height.
    /// </summary>
    public class CCUIFrameUCView : CCUIPanelView
    {
        public Signal<UIFrameUCParameter> ClickSignal = new Signal<UIFrameUCParameter>();
        public InputField WidthInput;
        public InputField HeightInput;
        public InputField WallHeightInput;
        /// <summary>
        /// Each type input must hold an UnfilledCornerType name as Show writes it, or a number;
        /// other text makes Submit throw.
        /// </summary>
        public InputField LeftDownTypeInput;
        public InputField LeftDownWidthInput;
        public InputField LeftDownHeightInput;
        public InputField LeftUpTypeInput;
        public InputField LeftUpWidthInput;
        public InputField LeftUpHeightInput;
        public InputField RightDownTypeInput;
        public InputField RightDownWidthInput;
        public InputField RightDownHeightInput;
        public InputField RightUpTypeInput;
        public InputField RightUpWidthInput;
        public InputField RightUpHeightInput;
        private FrameUC frameUC;

        public void SetFrameUC(FrameUC frameUC)
        {
            this.frameUC = frameUC;
        }

        public void Refresh()
        {
            WidthInput.text = frameUC.WidthMM.ToString();
            HeightInput.text = frameUC.HeightMM.ToString();
            WallHeightInput.text = frameUC.WallHeightMM.ToString();
            // uCorner0 to uCorner3 pair with left-down, left-up, right-down and right-up in that
            // order. Submit uses the same pairing, so changing one place and not the other sends
            // edits to the wrong corner.
            Show(frameUC.uCorner0, LeftDownTypeInput, LeftDownWidthInput, LeftDownHeightInput);
            Show(frameUC.uCorner1, LeftUpTypeInput, LeftUpWidthInput, LeftUpHeightInput);
            Show(frameUC.uCorner2, RightDownTypeInput, RightDownWidthInput, RightDownHeightInput);
            Show(frameUC.uCorner3, RightUpTypeInput, RightUpWidthInput, RightUpHeightInput);
        }

        protected override void Submit()
        {
            UIFrameUCParameter para = new UIFrameUCParameter { type = CommandType.Update_FrameUC, Frame = frameUC, TargetID = frameUC.OwnID };
            para.PreData = new UIFrameUCParaDetile
            {
                WallHeightMM = frameUC.WallHeightMM, P1MM = frameUC.P1MM, P2MM = frameUC.P2MM, BarJonType = frameUC.FrameBarJoinType,
                LeftDownUnfilledCorner = Corner(frameUC.uCorner0), LeftUpUnfilledCorner = Corner(frameUC.uCorner1),
                RightDownUnfilledCorner = Corner(frameUC.uCorner2), RightUpUnfilledCorner = Corner(frameUC.uCorner3),
                hBarInfoModeEnum = frameUC.HBarInfoMode, vBarInfoModeEnum = frameUC.VBarInfoMode
            };
            // CurrentData starts from PreData, so join type and bar modes carry over; every other
            // field is replaced below.
            para.CurrentData = para.PreData;
            para.CurrentData.WallHeightMM = Number(WallHeightInput);
            // Size is applied as P1MM plus width and height, so P1MM never moves: P1MM (0, 0) with
            // 1200 by 1500 gives P2MM (1200, 1500).
            para.CurrentData.P2MM = frameUC.P1MM + new Vector2(Number(WidthInput), Number(HeightInput));
            para.CurrentData.LeftDownUnfilledCorner = Corner(LeftDownTypeInput, LeftDownWidthInput, LeftDownHeightInput);
            para.CurrentData.LeftUpUnfilledCorner = Corner(LeftUpTypeInput, LeftUpWidthInput, LeftUpHeightInput);
            para.CurrentData.RightDownUnfilledCorner = Corner(RightDownTypeInput, RightDownWidthInput, RightDownHeightInput);
            para.CurrentData.RightUpUnfilledCorner = Corner(RightUpTypeInput, RightUpWidthInput, RightUpHeightInput);
            ClickSignal.Dispatch(para);
        }

        static void Show(UnfilledCorner corner, InputField type, InputField width, InputField height)
        {
            // ToString gives the enum member name, which Pick parses back unchanged on Submit.
            type.text = corner.unfilledCornerType.ToString();
            width.text = corner.WidthMM.ToString();
            height.text = corner.HeightMM.ToString();
        }

        static UIUnfilledCornerParaDetile Corner(InputField type, InputField width, InputField height)
        {
            // Inputs are in millimetres and the detail is in metres: 250 becomes 0.25. Bad text in
            // any of the three fields throws from Number or Pick.
            return new UIUnfilledCornerParaDetile { unfilledCornerType = Pick<UnfilledCornerType>(type), widthM = Number(width) * 0.001f, heightM = Number(height) * 0.001f };
        }

        static UIUnfilledCornerParaDetile Corner(UnfilledCorner corner)
        {
            // Uses the corner's metre values directly, so PreData's corners share the unit of
            // CurrentData's.
            return new UIUnfilledCornerParaDetile { widthM = corner.WidthM, heightM = corner.HeightM, unfilledCornerType = corner.unfilledCornerType };
        }
    }
}
