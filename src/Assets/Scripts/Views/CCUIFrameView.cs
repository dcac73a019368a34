/*
 * Edits a plain frame's width, height and wall height, and shares its static Show and Build with
 * the frame's label panel. Submit builds an Update_Frame parameter that fixes P1MM and rebuilds
 * P2MM from the typed size, then dispatches it on ClickSignal.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a frame: width, height and wall height in millimetres.
    /// </summary>
    public class CCUIFrameView : CCUIPanelView
    {
        public Signal<UIFrameParameter> ClickSignal = new Signal<UIFrameParameter>();
        public InputField WidthInput;
        public InputField HeightInput;
        public InputField WallHeightInput;
        private Frame frame;

        public void SetFrame(Frame frame)
        {
            this.frame = frame;
        }

        public void Refresh()
        {
            Show(frame, WidthInput, HeightInput, WallHeightInput);
        }

        protected override void Submit()
        {
            ClickSignal.Dispatch(Build(frame, WidthInput, HeightInput, WallHeightInput));
        }

        // Shared with the frame's dimension-label panel.
        internal static void Show(Frame frame, InputField WidthInput, InputField HeightInput, InputField WallHeightInput)
        {
            WidthInput.text = frame.WidthMM.ToString();
            HeightInput.text = frame.HeightMM.ToString();
            WallHeightInput.text = frame.WallHeightMM.ToString();
        }

        /// <summary>
        /// Throws through Number when any of the three inputs is not a number, so nothing is
        /// returned or dispatched.
        /// </summary>
        internal static UIFrameParameter Build(Frame frame, InputField WidthInput, InputField HeightInput, InputField WallHeightInput)
        {
            UIFrameParameter para = new UIFrameParameter { type = CommandType.Update_Frame, Frame = frame, TargetID = frame.OwnID };
            para.PreData = new UIFrameParaDetile(frame.WallHeightMM, frame.P1MM, frame.P2MM, frame.FrameBarJoinType, frame.HBarInfoMode, frame.VBarInfoMode);
            // P1MM stays fixed: P1MM (0, 0) with width 1200 and height 1500 gives p2MM (1200,
            // 1500).
            Vector2 p2MM = frame.P1MM + new Vector2(Number(WidthInput), Number(HeightInput));
            // Unlike the other frame panels, CurrentData is built separately rather than from
            // PreData. Only wall height and P2MM differ, while join type and bar modes pass
            // through.
            para.CurrentData = new UIFrameParaDetile(Number(WallHeightInput), frame.P1MM, p2MM, frame.FrameBarJoinType, frame.HBarInfoMode, frame.VBarInfoMode);
            return para;
        }
    }
}
