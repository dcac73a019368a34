/*
 * Edits a join bar's length. Refresh shows the distance between its two ends. Submit keeps the
 * first end and the bar's direction, moves the second end to the typed length, and dispatches an
 * Update_JoinBar parameter.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a join bar: its length in millimetres from its first end.
    /// </summary>
    public class CCUIJoinBarView : CCUIPanelView
    {
        public Signal<UIJoinBarParameter> ClickSignal = new Signal<UIJoinBarParameter>();
        public InputField LengthInput;
        private JoinBar joinBar;

        public void SetJoinBar(JoinBar joinBar)
        {
            this.joinBar = joinBar;
        }

        public void Refresh()
        {
            LengthInput.text = Vector2.Distance(joinBar.P1MM, joinBar.P2MM).ToString();
        }

        protected override void Submit()
        {
            UIJoinBarParameter para = new UIJoinBarParameter { type = CommandType.Update_JoinBar, TargetJoinBar = joinBar, TargetID = joinBar.OwnID };
            para.PreData.P1MM = joinBar.P1MM;
            para.PreData.P2MM = joinBar.P2MM;
            para.CurrentData.P1MM = joinBar.P1MM;
            // P1MM (0, 0) and P2MM (300, 400) with length 1000 give P2MM (600, 800). If both ends
            // coincide, the direction normalizes to zero and P2MM stays on P1MM.
            para.CurrentData.P2MM = joinBar.P1MM + (joinBar.P2MM - joinBar.P1MM).normalized * Number(LengthInput);
            ClickSignal.Dispatch(para);
        }
    }
}
