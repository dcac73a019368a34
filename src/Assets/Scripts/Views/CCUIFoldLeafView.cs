/*
 * Edits a fold leaf: leaf counts on the left and right, open method and whether a joint bar
 * exists. Refresh loads these into the inputs and toggle. Submit snapshots the leaf's current
 * values, including its bar join type, as PreData, overwrites the four editable fields from the
 * inputs as CurrentData, and dispatches an Update_FoldLeaf parameter. SetFoldLeaf must come first.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a fold leaf: leaves on each side, open method and the joint bar.
    /// </summary>
    public class CCUIFoldLeafView : CCUIPanelView
    {
        public Signal<UIFoldLeafParameter> ClickSignal = new Signal<UIFoldLeafParameter>();
        public InputField LeftCountInput;
        public InputField RightCountInput;
        public InputField OpenMethodInput;
        public Toggle JointBarToggle;
        private FoldLeaf foldLeaf;

        public void SetFoldLeaf(FoldLeaf foldLeaf)
        {
            this.foldLeaf = foldLeaf;
        }

        public void Refresh()
        {
            LeftCountInput.text = foldLeaf.LeftCount.ToString();
            RightCountInput.text = foldLeaf.RightCount.ToString();
            OpenMethodInput.text = foldLeaf.LeafOpenMethod.ToString();
            // The toggle mirrors ExistJointBar and is read back unchanged on submit.
            JointBarToggle.isOn = foldLeaf.ExistJointBar;
        }

        protected override void Submit()
        {
            UIFoldLeafParameter para = new UIFoldLeafParameter { type = CommandType.Update_FoldLeaf, FoldLeaf = foldLeaf, TargetID = foldLeaf.OwnID };
            para.PreData.leftCount = foldLeaf.LeftCount;
            para.PreData.rightCount = foldLeaf.RightCount;
            para.PreData.existJointBar = foldLeaf.ExistJointBar;
            // The join type has no control and passes to CurrentData as it was.
            para.PreData.barJoinType = foldLeaf.BarJoinType;
            para.PreData.leafOpenMethod = foldLeaf.LeafOpenMethod;
            para.CurrentData = para.PreData;
            // Both counts are truncated to whole numbers, so 3.6 becomes 3.
            para.CurrentData.leftCount = (int)Number(LeftCountInput);
            para.CurrentData.rightCount = (int)Number(RightCountInput);
            para.CurrentData.leafOpenMethod = Pick<LeafOpenMethod>(OpenMethodInput);
            // The toggle's state replaces the joint bar flag even if it was not touched.
            para.CurrentData.existJointBar = JointBarToggle.isOn;
            ClickSignal.Dispatch(para);
        }
    }
}
