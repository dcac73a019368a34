using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms fly screen creation; sends a request when the mouse is released inside a frame.
    /// </summary>
    public class CCOpeEleFlyScreenView : View
    {
        public CommandType type;
        public Signal<FlyScreenParameter> ClickSignal = new Signal<FlyScreenParameter>();

        internal void Init()
        {
            throw new NotImplementedException();
        }
    }
}
