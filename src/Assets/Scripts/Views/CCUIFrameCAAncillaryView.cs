using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimension-label panel of an arc-top frame (CA): shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIFrameCAAncillaryView : CCUIPanelView
    {
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        private FrameCA frameCA;

        public void SetFrame(FrameCA frameCA)
        {
            this.frameCA = frameCA;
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
