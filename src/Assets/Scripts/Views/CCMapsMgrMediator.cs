/*
 * Connects the maps manager view to application signals. On registration it initializes the view
 * and forwards the view's DataFilterSignal to the global MS_Main_DataFilter signal. It rebuilds
 * the left menu with UpdateLeftMenu on a local data load and with RemoteUpdateLeftMenu on a remote
 * load. CCMapDBMediator also listens to MS_Main_DataFilter, so a filter change in this view
 * refreshes the map list.
 */
using strange.extensions.mediation.impl;

using Assets.Scripts.Signals;
using Assets.Scripts.Comm;
using UnityEngine;
namespace Assets.Scripts.Views
{
    public class CCMapsMgrMediator : Mediator
    {
        [Inject]
        public CCMapsMgrView ccMapsMgrView { get; set; }

        [Inject]
        public MS_Main_DataLoad ms_Main_DataLoad { get; set; }

        [Inject]
        public MS_Main_RemotoDataLoad ms_Main_RemotoDataLoad { get; set; }

        [Inject]
        public MS_Main_DataFilter ms_Main_DataFilter { get; set; }

        public override void OnRegister()
        {
            ccMapsMgrView.Init();
            ccMapsMgrView.DataFilterSignal.AddListener(DoDataFilter);
            ms_Main_DataLoad.AddListener(DoDataLoad);
            ms_Main_RemotoDataLoad.AddListener(DoRemoteDataLoad);
        }

        void DoRemoteDataLoad()
        {
            ccMapsMgrView.RemoteUpdateLeftMenu();
        }

        void DoDataLoad()
        {
            ccMapsMgrView.UpdateLeftMenu();
        }

        void DoDataFilter()
        {
            ms_Main_DataFilter.Dispatch();
        }
    }
}
