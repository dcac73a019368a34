using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a frame: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIFrameView : View
    {
        public Signal<UIFrameParameter> ClickSignal = new Signal<UIFrameParameter>();
        private Frame frame;

        public void SetFrame(Frame frame)
        {
            this.frame = frame;
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }
    }
}
