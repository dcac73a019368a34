/*
 * Lets a label panel edit a segment-arch frame through CCUIFrameSAView's static Show and Build.
 * SetFrame comes first. Submit sends the same Update_FrameSA parameter as the main panel.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimension-label panel of a segment-arch frame: the same values as CCUIFrameSAView.
    /// </summary>
    public class CCUIFrameSAAncillaryView : CCUIPanelView
    {
        /// <summary>
        /// Declared as BaseParameter, so listeners see the UIFrameSAParameter only through its base
        /// type.
        /// </summary>
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        public InputField WallHeightInput;
        public InputField ArcHeightInput;
        private FrameSA frameSA;

        public void SetFrame(FrameSA frameSA)
        {
            this.frameSA = frameSA;
        }

        public void Refresh()
        {
            CCUIFrameSAView.Show(frameSA, WallHeightInput, ArcHeightInput);
        }

        protected override void Submit()
        {
            ClickSignal.Dispatch(CCUIFrameSAView.Build(frameSA, WallHeightInput, ArcHeightInput));
        }
    }
}
