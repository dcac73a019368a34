using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of an arc-top frame (CAS): shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIFrameCASView : CCUIPanelView
    {
        public Signal<UIFrameCASParameter> ClickSignal = new Signal<UIFrameCASParameter>();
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
