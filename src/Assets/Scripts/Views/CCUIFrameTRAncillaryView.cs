using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimension-label panel of a triangle-roof frame: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIFrameTRAncillaryView : CCUIPanelView
    {
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        private FrameTR frameTR;

        public void SetFrame(FrameTR frameTR)
        {
            this.frameTR = frameTR;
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
