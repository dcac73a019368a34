using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a glass and its holes: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIGlassView : View
    {
        public Signal<UIGlassParameter> ClickSignal = new Signal<UIGlassParameter>();
        private Glass glass;

        public void SetGlass(Glass glass)
        {
            this.glass = glass;
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }
    }
}
