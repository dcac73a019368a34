/*
 * Edits a triangle frame. Refresh shows its size as the span between its two corner points, along
 * with the first width and the divide count. Submit turns those inputs into an Update_FrameTF
 * parameter, keeping the first corner fixed, and dispatches it on ClickSignal.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a triangle frame: size, first width and divide count.
    /// </summary>
    public class CCUIFrameTFView : CCUIPanelView
    {
        public Signal<UIFrameTFParameter> ClickSignal = new Signal<UIFrameTFParameter>();
        public InputField WidthInput;
        public InputField HeightInput;
        public InputField Width1Input;
        public InputField DivideCountInput;
        private FrameTF frameTF;

        public void SetFrameTF(FrameTF frameTF)
        {
            this.frameTF = frameTF;
        }

        public void Refresh()
        {
            // Width and height are differences of the corner points: P1MM (100, 50) with P2MM
            // (700, 950) shows 600 and 900.
            WidthInput.text = (frameTF.P2MM.x - frameTF.P1MM.x).ToString();
            HeightInput.text = (frameTF.P2MM.y - frameTF.P1MM.y).ToString();
            Width1Input.text = frameTF.Width1MM.ToString();
            DivideCountInput.text = frameTF.DivideCount.ToString();
        }

        protected override void Submit()
        {
            UIFrameTFParameter para = new UIFrameTFParameter { type = CommandType.Update_FrameTF, Frame = frameTF, TargetID = frameTF.OwnID };
            para.PreData = new UIFrameTFParaDetile { P1MM = frameTF.P1MM, P2MM = frameTF.P2MM, Width1MM = frameTF.Width1MM, DivideCount = frameTF.DivideCount };
            para.CurrentData = para.PreData;
            // P1MM stays put and P2MM is rebuilt from the typed size, so P1MM (100, 50) with width
            // 800 and height 900 gives P2MM (900, 950). A negative entry puts P2MM on the other
            // side of P1MM.
            para.CurrentData.P2MM = frameTF.P1MM + new Vector2(Number(WidthInput), Number(HeightInput));
            para.CurrentData.Width1MM = Number(Width1Input);
            // The cast truncates: "4.6" gives a divide count of 4.
            para.CurrentData.DivideCount = (int)Number(DivideCountInput);
            ClickSignal.Dispatch(para);
        }
    }
}
