/*
 * Edits a leaf in leaf. Refresh writes the open method, open way and angle as text. Submit parses
 * them back into an Update_GlassLeafInLeaf parameter, whose PreData holds the leaf's current
 * values including its frame join type, and dispatches it on ClickSignal.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a leaf in leaf: open method of the inner leaf, open way and opening angle.
    /// </summary>
    public class CCUILeafInLeafView : CCUIPanelView
    {
        public Signal<UILeafInLeafParameter> ClickSignal = new Signal<UILeafInLeafParameter>();
        public InputField OpenMethodInput;
        public InputField OpenWayInput;
        public InputField AngleInput;
        private LeafInLeaf leafInLeaf;

        public void SetLeaf(LeafInLeaf leafInLeaf)
        {
            this.leafInLeaf = leafInLeaf;
        }

        public void Refresh()
        {
            OpenMethodInput.text = leafInLeaf.LeafInLeafOpenMethod.ToString();
            OpenWayInput.text = leafInLeaf.LeafOpenWay.ToString();
            AngleInput.text = leafInLeaf.Angle.ToString();
        }

        protected override void Submit()
        {
            UILeafInLeafParameter para = new UILeafInLeafParameter { type = CommandType.Update_GlassLeafInLeaf, LeafInLeaf = leafInLeaf, TargetID = leafInLeaf.OwnID };
            para.PreData._leafInLeafOpenMethod = leafInLeaf.LeafInLeafOpenMethod;
            para.PreData._leafOpenWay = leafInLeaf.LeafOpenWay;
            para.PreData._angle = leafInLeaf.Angle;
            // The join type has no input, so CurrentData keeps it from PreData.
            para.PreData._frameJoinType = leafInLeaf._frameJoinType;
            para.CurrentData = para.PreData;
            // The text is parsed as LeafOpenMethod and must hold a member name or number; other
            // text throws and nothing is sent.
            para.CurrentData._leafInLeafOpenMethod = Pick<LeafOpenMethod>(OpenMethodInput);
            para.CurrentData._leafOpenWay = Pick<LeafOpenWay>(OpenWayInput);
            // The angle is truncated to an int: "37.9" gives 37.
            para.CurrentData._angle = (int)Number(AngleInput);
            ClickSignal.Dispatch(para);
        }
    }
}
