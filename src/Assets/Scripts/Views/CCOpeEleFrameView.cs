using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms frame creation; sends a request when the mouse is released inside a frame.
    /// </summary>
    public class CCOpeEleFrameView : View
    {
        public CommandType type;
        public Signal<FrameParameter> ClickSignal = new Signal<FrameParameter>();

        internal void Init()
        {
            throw new NotImplementedException();
        }
    }
}
