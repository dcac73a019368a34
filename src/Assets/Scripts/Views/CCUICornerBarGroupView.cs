using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a corner bar group: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUICornerBarGroupView : View
    {
        public Signal<UICornerBarGroupParameter> ClickSignal = new Signal<UICornerBarGroupParameter>();
        private CornerBarGroup cornerBarGroup;

        public void SetCornerBarGroup(CornerBarGroup cornerBarGroup)
        {
            this.cornerBarGroup = cornerBarGroup;
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }
    }
}
