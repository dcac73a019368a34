using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a mullion: its position from the frame's left or bottom edge and its alignment.
    /// </summary>
    public class CCUIBarView : CCUIPanelView
    {
        public Signal<UIBarParameter> ClickSignal = new Signal<UIBarParameter>();
        public InputField PositionInput;
        public InputField AlignInput;
        private Bar bar;

        public void SetBar(Bar bar)
        {
            this.bar = bar;
        }

        public void Refresh()
        {
            PositionInput.text = Position().ToString();
            AlignInput.text = bar._barAlign.ToString();
        }

        // The command moves the bar by an offset, so the typed position less the present one.
        protected override void Submit()
        {
            UIBarParameter para = new UIBarParameter { type = CommandType.Update_Bar, Bar = bar, TargetID = bar.OwnID };
            para.PreData.Align = bar._barAlign;
            para.CurrentData.Align = Pick<BarAlignType>(AlignInput);
            para.CurrentData.Offset = Number(PositionInput) - Position();
            para.CurrentData.RefBar = bar.IsVertical() ? RefBarPos.Left : RefBarPos.Down;
            para.PreData.RefBar = para.CurrentData.RefBar;
            ClickSignal.Dispatch(para);
        }

        private float Position()
        {
            Vector2 fromFrame = bar.P1MM - bar.OwnFrame.P1MM;
            return bar.IsVertical() ? fromFrame.x : fromFrame.y;
        }
    }
}
