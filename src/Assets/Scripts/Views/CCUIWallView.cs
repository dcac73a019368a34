using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a wall: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIWallView : View
    {
        public Signal<UIWallParameter> ClickSignal = new Signal<UIWallParameter>();

        public void Refresh()
        {
            throw new NotImplementedException();
        }
    }
}
