/*
 * Passes the show-mode view's bar refresh request to the application: after the view's Init, each
 * UpdateBarSignal it raises is dispatched as MS_UpdateBar.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Comm;
using UnityEngine;
using Assets.Scripts.Interface;
using Assets.Scripts.Signals;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    public class CCShowModeMediator : Mediator
    {
        [Inject] public CCShowModeView ccShowModeView { get; set; }
        [Inject] public MS_UpdateBar ms_UpdateBar { get; set; }

        public override void OnRegister()
        {
            ccShowModeView.Init();
            ccShowModeView.UpdateBarSignal.AddListener(DoUpdateBar);
        }

        private void DoUpdateBar()
        {
            ms_UpdateBar.Dispatch();
        }
    }
}
