using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a join bar: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIJoinBarView : View
    {
        public Signal<UIJoinBarParameter> ClickSignal = new Signal<UIJoinBarParameter>();
        private JoinBar joinBar;

        public void SetJoinBar(JoinBar joinBar)
        {
            this.joinBar = joinBar;
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }
    }
}
