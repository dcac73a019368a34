using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a frame with unfilled corners: size and wall height; the corners stay as they are.
    /// </summary>
    public class CCUIFrameUCView : CCUIPanelView
    {
        public Signal<UIFrameUCParameter> ClickSignal = new Signal<UIFrameUCParameter>();
        public InputField WidthInput;
        public InputField HeightInput;
        public InputField WallHeightInput;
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
            para.CurrentData = para.PreData;
            para.CurrentData.WallHeightMM = Number(WallHeightInput);
            para.CurrentData.P2MM = frameUC.P1MM + new Vector2(Number(WidthInput), Number(HeightInput));
            ClickSignal.Dispatch(para);
        }

        static UIUnfilledCornerParaDetile Corner(UnfilledCorner corner)
        {
            return new UIUnfilledCornerParaDetile { widthM = corner.WidthM, heightM = corner.HeightM, unfilledCornerType = corner.unfilledCornerType };
        }
    }
}
