/*
 * Edits a frame's size from its dimension label with the same fields as the frame panel. Both
 * Refresh and Submit delegate to CCUIFrameView's static Show and Build, so this panel shows and
 * sends whatever the frame panel does. SetFrame must come first.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimension-label panel of a frame: width, height and wall height, as the frame panel.
    /// </summary>
    public class CCUIFrameAncillaryView : CCUIPanelView
    {
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        public InputField WidthInput;
        public InputField HeightInput;
        public InputField WallHeightInput;
        private Frame frame;

        public void SetFrame(Frame frame)
        {
            this.frame = frame;
        }

        public void Refresh()
        {
            CCUIFrameView.Show(frame, WidthInput, HeightInput, WallHeightInput);
        }

        protected override void Submit()
        {
            // The parameter is dispatched as the BaseParameter that Build returns.
            ClickSignal.Dispatch(CCUIFrameView.Build(frame, WidthInput, HeightInput, WallHeightInput));
        }
    }
}
