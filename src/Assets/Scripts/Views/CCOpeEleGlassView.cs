using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms glass creation; sends a request when the mouse is released inside a frame.
    /// </summary>
    public class CCOpeEleGlassView : View
    {
        public CommandType type;
        public Signal<GlassParameter> ClickSignal = new Signal<GlassParameter>();

        internal void Init()
        {
            throw new NotImplementedException();
        }
    }
}
