/*
 * Edits a sloped-top frame from its dimension label. It reuses CCUIFrameBEWView's static Show and
 * Build, so it shows the same four values and dispatches the same Update_FrameBEW parameter as the
 * full panel. SetFrame must be called before Refresh or Submit.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimension-label panel of a sloped-top frame: the same values as CCUIFrameBEWView.
    /// </summary>
    public class CCUIFrameBEWAncillaryView : CCUIPanelView
    {
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        public InputField WallHeightInput;
        public InputField BEWWidthInput;
        public InputField LeftHeightInput;
        public InputField RightHeightInput;
        private FrameBEW frameBEW;

        public void SetFrame(FrameBEW frameBEW)
        {
            this.frameBEW = frameBEW;
        }

        public void Refresh()
        {
            CCUIFrameBEWView.Show(frameBEW, WallHeightInput, BEWWidthInput, LeftHeightInput, RightHeightInput);
        }

        protected override void Submit()
        {
            // Build's UIFrameBEWParameter is sent on this view's signal as a BaseParameter.
            ClickSignal.Dispatch(CCUIFrameBEWView.Build(frameBEW, WallHeightInput, BEWWidthInput, LeftHeightInput, RightHeightInput));
        }
    }
}
