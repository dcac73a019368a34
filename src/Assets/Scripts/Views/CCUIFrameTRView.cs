using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a triangle-roof frame: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIFrameTRView : CCUIPanelView
    {
        public Signal<UIFrameTRParameter> ClickSignal = new Signal<UIFrameTRParameter>();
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
