using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimension-label panel of a frame: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIFrameAncillaryView : CCUIPanelView
    {
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        private Frame frame;

        public void SetFrame(Frame frame)
        {
            this.frame = frame;
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }

        protected override void Submit()
        {
            throw new NotImplementedException();
        }
    }
}
