using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Passes the save view's project data change signal on as the project data reload.
    /// </summary>
    public class CCUISaveMediator : Mediator
    {
        [Inject]
        public CCUISaveView ccUISaveView { get; set; }

        [Inject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        public override void OnRegister()
        {
            ccUISaveView.ProjectDataChangedSignal.AddListener(DoProjectDataChanged);
        }

        private void DoProjectDataChanged()
        {
            ms_Main_ProjectDataLoad.Dispatch();
        }
    }
}
