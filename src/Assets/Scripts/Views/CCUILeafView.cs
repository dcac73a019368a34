/*
 * Edits a leaf's open way and opening angle. Refresh writes both as text. Submit parses them into
 * an Update_GlassLeaf parameter that also carries the leaf's bar join type unchanged, and
 * dispatches it on ClickSignal.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a leaf: open way and opening angle.
    /// </summary>
    public class CCUILeafView : CCUIPanelView
    {
        public Signal<UIGlassLeafParameter> ClickSignal = new Signal<UIGlassLeafParameter>();
        public InputField OpenWayInput;
        public InputField AngleInput;
        private Leaf leaf;

        public void SetLeaf(Leaf leaf)
        {
            this.leaf = leaf;
        }

        public void Refresh()
        {
            OpenWayInput.text = leaf.LeafOpenWay.ToString();
            AngleInput.text = leaf.Angle.ToString();
        }

        protected override void Submit()
        {
            UIGlassLeafParameter para = new UIGlassLeafParameter { type = CommandType.Update_GlassLeaf, GlassLeaf = leaf, TargetID = leaf.OwnID };
            para.PreData._leafOpenWay = leaf.LeafOpenWay;
            para.PreData._angle = leaf.Angle;
            // No input edits the join type; it reaches CurrentData only by copying PreData.
            para.PreData._frameJoinType = leaf.BarJoinType;
            para.CurrentData = para.PreData;
            // Needs a LeafOpenWay name or number; other text throws, and the angle below is
            // truncated to an int.
            para.CurrentData._leafOpenWay = Pick<LeafOpenWay>(OpenWayInput);
            para.CurrentData._angle = (int)Number(AngleInput);
            ClickSignal.Dispatch(para);
        }
    }
}
