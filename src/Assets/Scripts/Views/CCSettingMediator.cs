/*
 * A StrangeIoC mediator calls CCSettingView.Init on registration and can relay a project-data
 * change by dispatching MS_Main_ProjectDataLoad, which makes the project list rebuild.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCSettingMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public CCSettingView ccSettingView { get; set; }

        [Inject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        public override void OnRegister()
        {
            //每次初始化后必须调用Init
            ccSettingView.Init();
        }

        private void DoProjectDataChanged()
        {
            ms_Main_ProjectDataLoad.Dispatch();
        }
    }
}
