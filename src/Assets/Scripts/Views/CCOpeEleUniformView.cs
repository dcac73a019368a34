using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms uniform bar division; sends a request when the mouse is released inside a frame.
    /// </summary>
    public class CCOpeEleUniformView : View
    {
        public CommandType type;
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();

        internal void Init()
        {
            throw new NotImplementedException();
        }
    }
}
