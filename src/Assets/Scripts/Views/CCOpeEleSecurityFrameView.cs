using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms security frame creation; sends a request when the mouse is released inside a frame.
    /// </summary>
    public class CCOpeEleSecurityFrameView : View
    {
        public CommandType type;
        public Signal<SecurityParameter> ClickSignal = new Signal<SecurityParameter>();

        internal void Init()
        {
            throw new NotImplementedException();
        }
    }
}
