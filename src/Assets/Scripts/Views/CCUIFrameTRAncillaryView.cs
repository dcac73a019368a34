/*
 * Lets a label panel edit a triangle-roof frame through CCUIFrameTRView's static Show and Build.
 * SetFrame must come first. Submit dispatches the same Update_FrameTR parameter as the main panel.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimension-label panel of a triangle-roof frame: the same values as CCUIFrameTRView.
    /// </summary>
    public class CCUIFrameTRAncillaryView : CCUIPanelView
    {
        /// <summary>
        /// Declared as BaseParameter, so listeners see the UIFrameTRParameter through its base
        /// type.
        /// </summary>
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        public InputField WallHeightInput;
        public InputField TriangleHeightInput;
        private FrameTR frameTR;

        public void SetFrame(FrameTR frameTR)
        {
            this.frameTR = frameTR;
        }

        public void Refresh()
        {
            CCUIFrameTRView.Show(frameTR, WallHeightInput, TriangleHeightInput);
        }

        protected override void Submit()
        {
            ClickSignal.Dispatch(CCUIFrameTRView.Build(frameTR, WallHeightInput, TriangleHeightInput));
        }
    }
}
