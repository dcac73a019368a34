using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a triangle frame: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIFrameTFView : CCUIPanelView
    {
        public Signal<UIFrameTFParameter> ClickSignal = new Signal<UIFrameTFParameter>();
        private FrameTF frameTF;

        public void SetFrameTF(FrameTF frameTF)
        {
            this.frameTF = frameTF;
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
