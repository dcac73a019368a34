/*
 * Connects the factory map list view to app-wide signals. A remote data load signal or a data
 * filter signal makes the view rebuild its panel, and info messages the view raises are passed on
 * as the shared info signal. OnRegister first calls the view's Init, which starts the first
 * download and draw, and then adds the listeners.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.SceneManagement;
using DG.Tweening;

using BestHTTP;

namespace Assets.Scripts.Views
{
    public class CCFactoryMapDBMediator : Mediator
    {
        [Inject]
        public CCFactoryMapDBView ccMapDBView { get; set; }
        [Inject]
        public MS_Main_RemotoDataLoad ms_Main_RemotoDataLoad { get; set; }
        [Inject]
        public MS_Main_DataFilter ms_Main_DataFilter { get; set; }
        [Inject]
        public MS_Main_Info ms_Main_Info { get; set; }

        public CCFactoryMapDBMediator() { }

        public override void OnRegister()
        {
            ccMapDBView.Init();
            ms_Main_RemotoDataLoad.AddListener(DoDataLoad);
            ms_Main_DataFilter.AddListener(DoDataFilter);  // 过滤数据
            ccMapDBView.InfoSignal.AddListener(DoInfo);
        }

        private void DoInfo(string message)
        {
           ms_Main_Info.Dispatch(message);
        }

        #region event handler

        void DoDataLoad()
        {
            // While the view is inactive the signal is ignored, so the hidden panel keeps its
            // previous rows until a later rebuild.
            if(ccMapDBView.isActiveAndEnabled)
                StartCoroutine(ccMapDBView.RefreshPanel());
        }

        void DoDataFilter()
        {
            if (ccMapDBView.isActiveAndEnabled)
                StartCoroutine(ccMapDBView.RefreshPanel());
        }

        #endregion
    }
}
