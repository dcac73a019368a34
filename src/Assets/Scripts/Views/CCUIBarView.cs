using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a mullion: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIBarView : View
    {
        public Signal<UIBarParameter> ClickSignal = new Signal<UIBarParameter>();
        private Bar bar;

        public void SetBar(Bar bar)
        {
            this.bar = bar;
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }
    }
}
