/*
 * Lets a label panel edit an arch frame with inner bars by reusing CCUIFrameCASView's static Show
 * and Build. SetFrame must run before Refresh or Submit. All five inputs go through the same
 * conversion as the main panel, so both panels read and write the frame identically.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimension-label panel of an arch frame with inner bars: the same values as CCUIFrameCASView.
    /// </summary>
    public class CCUIFrameCASAncillaryView : CCUIPanelView
    {
        /// <summary>
        /// Declared as BaseParameter, so listeners get the main panel's UIFrameCASParameter through
        /// its base type.
        /// </summary>
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        public InputField WallHeightInput;
        public InputField ArcHeightInput;
        public InputField UniformCountInput;
        public InputField ArcInSDisInput;
        public InputField ArcInSFrameDisInput;
        private FrameCAS frameCAS;

        public void SetFrame(FrameCAS frameCAS)
        {
            this.frameCAS = frameCAS;
        }

        public void Refresh()
        {
            // The argument order must match Show's parameters exactly, because all five are
            // InputFields and a swap would still compile.
            CCUIFrameCASView.Show(frameCAS, WallHeightInput, ArcHeightInput, UniformCountInput, ArcInSDisInput, ArcInSFrameDisInput);
        }

        protected override void Submit()
        {
            ClickSignal.Dispatch(CCUIFrameCASView.Build(frameCAS, WallHeightInput, ArcHeightInput, UniformCountInput, ArcInSDisInput, ArcInSFrameDisInput));
        }
    }
}
