using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a frame with unfilled corners: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIFrameUCView : CCUIPanelView
    {
        public Signal<UIFrameUCParameter> ClickSignal = new Signal<UIFrameUCParameter>();
        private FrameUC frameUC;

        public void SetFrameUC(FrameUC frameUC)
        {
            this.frameUC = frameUC;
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
