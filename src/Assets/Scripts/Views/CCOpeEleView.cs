using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button of the commands that need no frame cell; sends a request when the mouse is released inside a frame.
    /// </summary>
    public class CCOpeEleView : View
    {
        public CommandType type;
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();

        internal void Init()
        {
            throw new NotImplementedException();
        }
    }
}
