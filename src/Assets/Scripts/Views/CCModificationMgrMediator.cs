/*
 * Connects two signals to CCModificationMgrView: MS_DoubleClicked calls OnModificationClick with
 * no argument, and MS_AutoModi calls its overload with the received name. The view is initialised
 * on registration before either listener is added, so both paths reach a prepared view.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.Bll;
using Assets.Scripts.Models;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using UniRx;

namespace Assets.Scripts.Views
{
    public class CCModificationMgrMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public CCModificationMgrView ccModificationMgrView { get; set; }

        [Inject]
        public Assets.Scripts.Signals.MS_UpdateBar ms_updateBar { get; set; }
        [Inject]
        public Assets.Scripts.Signals.MS_UpdateLeaf ms_updateLeaf { get; set; }
        [Inject]
        public Assets.Scripts.Signals.MS_AutoModi ms_autoModi { get; set; }
        [Inject]
        public Assets.Scripts.Signals.MS_DoubleClicked ms_DoubleClicked { get; set; }


        public override void OnRegister()
        {
            ccModificationMgrView.Init();
            ms_autoModi.AddListener(DoAutoModi);
            ms_DoubleClicked.AddListener(DoDoubleClick);
        }

        void DoDoubleClick()
        {
            ccModificationMgrView.OnModificationClick();
        }


        /// <summary>
        /// The name carried by the MS_AutoModi dispatch is handed through unchanged.
        /// </summary>
        void DoAutoModi(string _name)
        {
            ccModificationMgrView.OnModificationClick(_name);
        }

    }
}
