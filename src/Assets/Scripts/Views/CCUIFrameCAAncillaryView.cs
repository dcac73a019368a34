/*
 * Lets a label panel edit a circular-arch frame by reusing CCUIFrameCAView's static code. Call
 * SetFrame first. Refresh then fills both fields through CCUIFrameCAView.Show, and Submit
 * dispatches the Update_FrameCA parameter built by CCUIFrameCAView.Build.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimension-label panel of a circular-arch frame: the same values as CCUIFrameCAView.
    /// </summary>
    public class CCUIFrameCAAncillaryView : CCUIPanelView
    {
        /// <summary>
        /// Declared as BaseParameter, so listeners receive the same UIFrameCAParameter the main
        /// panel sends, seen through its base type.
        /// </summary>
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        public InputField WallHeightInput;
        public InputField ArcHeightInput;
        private FrameCA frameCA;

        public void SetFrame(FrameCA frameCA)
        {
            this.frameCA = frameCA;
        }

        public void Refresh()
        {
            CCUIFrameCAView.Show(frameCA, WallHeightInput, ArcHeightInput);
        }

        protected override void Submit()
        {
            ClickSignal.Dispatch(CCUIFrameCAView.Build(frameCA, WallHeightInput, ArcHeightInput));
        }
    }
}
