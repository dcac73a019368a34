using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button that arms leaf-in-leaf creation; sends a request when the mouse is released inside a frame.
    /// </summary>
    public class CCOpeEleLeafInLeafView : View
    {
        public CommandType type;
        public Signal<LeafParameter> ClickSignal = new Signal<LeafParameter>();

        internal void Init()
        {
            throw new NotImplementedException();
        }
    }
}
