using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a glass or screen sash: shows its values and sends the edit on submit.
    /// </summary>
    public class CCUIBaseSashView : View
    {
        public Signal<UIBaseSashParameter> ClickSignal = new Signal<UIBaseSashParameter>();
        private BaseSash sash;

        internal void Init()
        {
        }

        public void SetSash(BaseSash sash)
        {
            this.sash = sash;
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }

        public void OnSubmitButtonClick()
        {
            throw new NotImplementedException();
        }

        public void OnCancelButtonClick()
        {
            throw new NotImplementedException();
        }
    }
}
