/*
 * Edits a double leaf's open method and opening angle. Refresh shows the current values. Submit
 * records them with the join type as PreData, takes the inputs as CurrentData, and dispatches an
 * Update_DoubleLeaf parameter. SetDoubleLeaf must be called first.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a double leaf: open method and opening angle.
    /// </summary>
    public class CCUIDoubleLeafView : CCUIPanelView
    {
        public Signal<UIDoubleLeafParameter> ClickSignal = new Signal<UIDoubleLeafParameter>();
        public InputField OpenMethodInput;
        public InputField AngleInput;
        private DoubleLeaf doubleLeaf;

        public void SetDoubleLeaf(DoubleLeaf doubleLeaf)
        {
            this.doubleLeaf = doubleLeaf;
        }

        public void Refresh()
        {
            OpenMethodInput.text = doubleLeaf._OpenMethod.ToString();
            AngleInput.text = doubleLeaf._angle.ToString();
        }

        protected override void Submit()
        {
            UIDoubleLeafParameter para = new UIDoubleLeafParameter { type = CommandType.Update_DoubleLeaf, DoubleLeaf = doubleLeaf, TargetID = doubleLeaf.OwnID };
            para.PreData._leafOpenMethod = doubleLeaf._OpenMethod;
            para.PreData._angle = doubleLeaf._angle;
            // The join type is not editable here and only rides along so CurrentData keeps it.
            para.PreData._frameJoinType = doubleLeaf.BarJoinType;
            para.CurrentData = para.PreData;
            para.CurrentData._leafOpenMethod = Pick<LeafOpenMethod>(OpenMethodInput);
            // The angle is truncated to a whole number, so 45.9 becomes 45.
            para.CurrentData._angle = (int)Number(AngleInput);
            ClickSignal.Dispatch(para);
        }
    }
}
