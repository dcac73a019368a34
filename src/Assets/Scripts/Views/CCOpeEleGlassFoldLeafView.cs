using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms fold leaf creation; sends a request when the mouse is released inside a frame.
    /// </summary>
    public class CCOpeEleGlassFoldLeafView : View
    {
        public CommandType type;
        public Signal<FoldLeafParameter> ClickSignal = new Signal<FoldLeafParameter>();

        internal void Init()
        {
            throw new NotImplementedException();
        }
    }
}
