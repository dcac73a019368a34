using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a sloped-top frame: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIFrameBEWView : CCUIPanelView
    {
        public Signal<UIFrameBEWParameter> ClickSignal = new Signal<UIFrameBEWParameter>();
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
