/*
 * Edits an arch frame's size, arc count and second arc. Width and height are shown as the span
 * from P1MM to P2MM. Submit keeps P1MM fixed and places P2MM from the entered size. The old state
 * goes in PreData and the edited one in CurrentData of an Update_FrameA parameter. SetFrameA must
 * come first.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of an arch frame: size, arc count and the second arc in millimetres.
    /// </summary>
    public class CCUIFrameAView : CCUIPanelView
    {
        public Signal<UIFrameAParameter> ClickSignal = new Signal<UIFrameAParameter>();
        public InputField WidthInput;
        public InputField HeightInput;
        public InputField ArcCountInput;
        public Toggle SecondArcToggle;
        public InputField SArcWidthInput;
        public InputField SArcHeightInput;
        private FrameA frameA;

        public void SetFrameA(FrameA frameA)
        {
            this.frameA = frameA;
        }

        public void Refresh()
        {
            // Example: P1MM (100,0) and P2MM (1300,1500) show width 1200 and height 1500.
            WidthInput.text = (frameA.P2MM.x - frameA.P1MM.x).ToString();
            HeightInput.text = (frameA.P2MM.y - frameA.P1MM.y).ToString();
            ArcCountInput.text = frameA.ArcCount.ToString();
            SecondArcToggle.isOn = frameA.SecondArc;
            SArcWidthInput.text = frameA.SArcWidthMM.ToString();
            SArcHeightInput.text = frameA.SArcHeightMM.ToString();
        }

        protected override void Submit()
        {
            UIFrameAParameter para = new UIFrameAParameter { type = CommandType.Update_FrameA, Frame = frameA, TargetID = frameA.OwnID };
            para.PreData = new UIFrameAParaDetile { P1MM = frameA.P1MM, P2MM = frameA.P2MM, ArcCount = frameA.ArcCount, SecondArc = frameA.SecondArc, SArcWidthMM = frameA.SArcWidthMM, SArcHeightMM = frameA.SArcHeightMM };
            // CurrentData starts from the PreData values, so every field is then overwritten from
            // the inputs.
            para.CurrentData = para.PreData;
            // Resizing never moves P1MM: entering width 1000 with P1MM (100,0) puts P2MM's x at
            // 1100.
            para.CurrentData.P2MM = frameA.P1MM + new Vector2(Number(WidthInput), Number(HeightInput));
            // The arc count is truncated to a whole number.
            para.CurrentData.ArcCount = (int)Number(ArcCountInput);
            para.CurrentData.SecondArc = SecondArcToggle.isOn;
            para.CurrentData.SArcWidthMM = Number(SArcWidthInput);
            para.CurrentData.SArcHeightMM = Number(SArcHeightInput);
            ClickSignal.Dispatch(para);
        }
    }
}
