using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimension-label panel of an arc-top frame (SA): shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIFrameSAAncillaryView : CCUIPanelView
    {
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        private FrameSA frameSA;

        public void SetFrame(FrameSA frameSA)
        {
            this.frameSA = frameSA;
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
