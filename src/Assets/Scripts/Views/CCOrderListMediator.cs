using UnityEngine;
using Assets.Scripts.Signals;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Passes the order list's project data change signal on as the project data reload.
    /// </summary>
    public class CCOrderListMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public CCOrderListView ccOrderListView { get; set; }

        [Inject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        public override void OnRegister()
        {
            ccOrderListView.ProjectDataChangedSignal.AddListener(DoProjectDataChanged);
        }

        private void DoProjectDataChanged()
        {
            ms_Main_ProjectDataLoad.Dispatch();
        }
    }
}
