/*
 * Edits the gap between two mullions from its dimension label. Refresh shows the current gap in
 * millimetres. Submit turns the typed gap into a UIBarParameter that moves one bar by the
 * difference, measured from the bar that stays. The bar group and its frame must be set with
 * SetBarGroup before either method runs.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimension-label panel of a mullion: the gap between the bars around the label. The mullion
    /// on the right (or top) side moves; when that side is the frame's edge, the other one does.
    /// </summary>
    public class CCUIBarAncillaryView : CCUIPanelView
    {
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        public InputField GapInput;
        private BarAncillaryGroup barGroup;
        private CCBase frame;

        public void SetBarGroup(BarAncillaryGroup barGroup, CCBase frame)
        {
            // The frame is used as a Frame in Submit to see whether the far bar is one of its edge
            // bars.
            this.barGroup = barGroup;
            this.frame = frame;
        }

        public void Refresh()
        {
            GapInput.text = Gap().ToString();
        }

        protected override void Submit()
        {
            // When the group's IsHorizontal is true the gap is along x between LeftBar and
            // RightBar; otherwise it is along y between DownBar and UpBar.
            bool vertical = barGroup.IsHorizontal();
            Bar far = vertical ? barGroup.RightBar : barGroup.UpBar;
            bool edge = (frame as Frame).FrameBarList.Contains(far);
            UIBarParameter para = new UIBarParameter { type = CommandType.Update_Bar };
            // The far bar moves unless it is an edge bar of the frame; then the near bar moves
            // instead.
            para.Bar = edge ? (vertical ? barGroup.LeftBar : barGroup.DownBar) : far;
            para.TargetID = para.Bar.OwnID;
            // The bar's alignment is carried over unchanged in both snapshots.
            para.PreData.Align = para.CurrentData.Align = para.Bar._barAlign;
            // Example: a shown gap of 500 and an entry of 650 give an Offset of 150.
            para.CurrentData.Offset = Number(GapInput) - Gap();
            // The reference side is the bar that stays. Moving the far bar refers to Left or Down,
            // and moving the near bar refers to Right or Up.
            para.CurrentData.RefBar = vertical ? (edge ? RefBarPos.Right : RefBarPos.Left) : (edge ? RefBarPos.Up : RefBarPos.Down);
            para.PreData.RefBar = para.CurrentData.RefBar;
            ClickSignal.Dispatch(para);
        }

        private float Gap()
        {
            if (barGroup.IsHorizontal())
                return (barGroup.RightBar.AlignPM.x - barGroup.LeftBar.AlignPM.x) * 1000;
            // The position difference is multiplied by 1000. Example: bars at y 0.4 and 1.2 show a
            // gap of 800.
            return (barGroup.UpBar.AlignPM.y - barGroup.DownBar.AlignPM.y) * 1000;
        }
    }
}
