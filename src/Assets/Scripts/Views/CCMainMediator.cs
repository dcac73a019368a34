/*
 * Bridges the main view to the application: on registration it initializes the view and forwards
 * its clear, product-load and project-load signals to the injected application signals.
 */
using UnityEngine;
using Assets.Scripts.Signals;

namespace Assets.Scripts.Views
{
	public class CCMainMediator : strange.extensions.mediation.impl.Mediator
	{
		[Inject]
        public CCMainView ccMainView { get; set; }

        [Inject]
        public MS_Main_DataLoad ms_Main_DataLoad { get; set; }

        [Inject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        [Inject]
        public MS_Main_ClearDate ms_Main_ClearDate { get; set; }
        
		public override void OnRegister()
		{
            ccMainView.Init();
            ccMainView.ClearDataSignal.AddListener(DoClearData);
            ccMainView.ProductDataLoad.AddListener(DoDataLoad);
            ccMainView.ProjectDataLoad.AddListener(DoProjectDataLoad);
		}

        void DoProjectDataLoad() {
            ms_Main_ProjectDataLoad.Dispatch();
        }
        void DoDataLoad()
        {
            ms_Main_DataLoad.Dispatch();
        }

        /// <summary>
        /// The int from the view's clear signal is passed on unchanged.
        /// </summary>
        void DoClearData(int value)
        {
            ms_Main_ClearDate.Dispatch(value);
        }
    }
}
