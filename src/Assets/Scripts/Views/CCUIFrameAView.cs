using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of an arch frame: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIFrameAView : CCUIPanelView
    {
        public Signal<UIFrameAParameter> ClickSignal = new Signal<UIFrameAParameter>();
        private FrameA frameA;

        public void SetFrameA(FrameA frameA)
        {
            this.frameA = frameA;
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
