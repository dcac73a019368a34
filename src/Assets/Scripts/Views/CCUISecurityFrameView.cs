/*
 * Edits the number of anti-theft bars in a security frame. Refresh shows the current count. Submit
 * sends an Update_SecurityFrame parameter with the old count as PreData and the typed count as
 * CurrentData.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a security frame: the number of its anti-theft bars.
    /// </summary>
    public class CCUISecurityFrameView : CCUIPanelView
    {
        public Signal<UISecurityFrameParameter> ClickSignal = new Signal<UISecurityFrameParameter>();
        public InputField CountInput;
        private SecurityFrame securityFrame;

        public void SetSecurityFrame(SecurityFrame securityFrame)
        {
            this.securityFrame = securityFrame;
        }

        public void Refresh()
        {
            CountInput.text = securityFrame.SecurityFrameCount.ToString();
        }

        protected override void Submit()
        {
            UISecurityFrameParameter para = new UISecurityFrameParameter { type = CommandType.Update_SecurityFrame, SecurityFrame = securityFrame, TargetID = securityFrame.OwnID };
            para.PreData._count = securityFrame.SecurityFrameCount;
            // Only the count is set; the typed value is truncated to an int, so "4.8" gives 4.
            para.CurrentData._count = (int)Number(CountInput);
            ClickSignal.Dispatch(para);
        }
    }
}
