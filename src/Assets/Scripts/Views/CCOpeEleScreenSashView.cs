using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms screen sash creation; sends a request when the mouse is released inside a frame.
    /// </summary>
    public class CCOpeEleScreenSashView : View
    {
        public CommandType type;
        public Signal<SashParameter> ClickSignal = new Signal<SashParameter>();

        internal void Init()
        {
            throw new NotImplementedException();
        }
    }
}
