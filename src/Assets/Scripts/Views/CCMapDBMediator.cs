/*
 * Connects the map list view to three injected application signals. On registration it initializes
 * the view and subscribes handlers: a remote data load starts the view's panel rebuild coroutine,
 * a filter change refreshes the list, and a clear request carrying 2 destroys every row under the
 * list's TargetGroup. Load and filter requests are ignored while the view is inactive or disabled.
 */
using strange.extensions.mediation.impl;

using Assets.Scripts.Signals;
using Assets.Scripts.Comm;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCMapDBMediator : Mediator
    {
        [Inject]
        public CCMapDBView ccMapDBView { get; set; }

        [Inject]
        public MS_Main_RemotoDataLoad ms_Main_RemotoDataLoad { get; set; }

        [Inject]
        public MS_Main_DataFilter ms_Main_DataFilter { get; set; }

        [Inject]
        public MS_Main_ClearDate ms_Main_ClearDate { get; set; }

        public override void OnRegister()
        {
            ccMapDBView.Init();

            ms_Main_RemotoDataLoad.AddListener(DoDataLoad);
            ms_Main_DataFilter.AddListener(DoDataFilter);
            ms_Main_ClearDate.AddListener(DoClearData);
        }

        void DoClearData(int value)
        {
            // Only the value 2 clears this list; any other value does nothing here.
            if (value == 2)
            {
                ComponentHelper.GetInstance().DestroyChild(ccMapDBView.TargetGroup);
            }
        }

        void DoDataLoad()
        {
            if (ccMapDBView.isActiveAndEnabled)
            {
                StartCoroutine(ccMapDBView.RefreshPanel());
            }
        }

        void DoDataFilter()
        {
            if (ccMapDBView.isActiveAndEnabled)
            {
                ccMapDBView.Refresh();
            }
        }
    }
}
