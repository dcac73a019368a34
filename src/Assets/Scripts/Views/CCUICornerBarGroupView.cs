/*
 * Edits a corner bar group's length and corner angle. The length shown is the distance from P1MM
 * to P2MM. Submit keeps P1MM and the bar's direction, moves P2MM along that direction to the
 * entered length, and dispatches the result with the old values as PreData.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a corner bar group: its length from its first end and its corner angle.
    /// </summary>
    public class CCUICornerBarGroupView : CCUIPanelView
    {
        public Signal<UICornerBarGroupParameter> ClickSignal = new Signal<UICornerBarGroupParameter>();
        public InputField LengthInput;
        public InputField AngleInput;
        private CornerBarGroup cornerBarGroup;

        public void SetCornerBarGroup(CornerBarGroup cornerBarGroup)
        {
            this.cornerBarGroup = cornerBarGroup;
        }

        public void Refresh()
        {
            // The length is the straight-line distance between the two ends in millimetres.
            LengthInput.text = Vector2.Distance(cornerBarGroup.P1MM, cornerBarGroup.P2MM).ToString();
            AngleInput.text = cornerBarGroup.CornerAngle.ToString();
        }

        protected override void Submit()
        {
            UICornerBarGroupParameter para = new UICornerBarGroupParameter { type = CommandType.Update_CornerBarGroup, TargetCornerBarGroup = cornerBarGroup, TargetID = cornerBarGroup.OwnID };
            para.PreData.P1MM = cornerBarGroup.P1MM;
            para.PreData.P2MM = cornerBarGroup.P2MM;
            para.PreData.Angle = cornerBarGroup.CornerAngle;
            para.CurrentData.P1MM = cornerBarGroup.P1MM;
            // Example: P1MM (0,0) and P2MM (300,400) give length 500; entering 1000 moves P2MM to
            // (600,800). If both ends coincide, normalized is zero and P2MM stays at P1MM.
            para.CurrentData.P2MM = cornerBarGroup.P1MM + (cornerBarGroup.P2MM - cornerBarGroup.P1MM).normalized * Number(LengthInput);
            // The angle is passed as entered, without rounding.
            para.CurrentData.Angle = Number(AngleInput);
            ClickSignal.Dispatch(para);
        }
    }
}
