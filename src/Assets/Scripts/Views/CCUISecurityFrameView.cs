using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a security frame: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUISecurityFrameView : View
    {
        public Signal<UISecurityFrameParameter> ClickSignal = new Signal<UISecurityFrameParameter>();
        private SecurityFrame securityFrame;

        public void SetSecurityFrame(SecurityFrame securityFrame)
        {
            this.securityFrame = securityFrame;
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }
    }
}
