using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of an arc-top frame (SA): shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIFrameSAView : CCUIPanelView
    {
        public Signal<UIFrameSAParameter> ClickSignal = new Signal<UIFrameSAParameter>();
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
