using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimension-label panel of a sloped-top frame: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIFrameBEWAncillaryView : CCUIPanelView
    {
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        private FrameBEW frameBEW;

        public void SetFrame(FrameBEW frameBEW)
        {
            this.frameBEW = frameBEW;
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
