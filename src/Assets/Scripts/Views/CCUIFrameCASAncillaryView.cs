using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimension-label panel of an arc-top frame (CAS): shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIFrameCASAncillaryView : CCUIPanelView
    {
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        private FrameCAS frameCAS;

        public void SetFrame(FrameCAS frameCAS)
        {
            this.frameCAS = frameCAS;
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
