/*
 * Forwards the order list view's ProjectDataChangedSignal to the injected MS_Main_ProjectDataLoad
 * signal, so the view can ask for a project data reload without holding that signal.
 */
using UnityEngine;
using Assets.Scripts.Signals;

namespace Assets.Scripts.Views
{
    public class CCMainOrderListMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public CCMainOrderListView ccMainOrderListView { get; set; }

        [Inject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        public override void OnRegister()
        {
            ccMainOrderListView.ProjectDataChangedSignal.AddListener(DoProjectDataChanged);
        }

        private void DoProjectDataChanged()
        {
            ms_Main_ProjectDataLoad.Dispatch();
        }
    }
}
