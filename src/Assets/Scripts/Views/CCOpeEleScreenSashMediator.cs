/*
 * Routes the screen sash tool's requests into the command pipeline: once the mediator registers,
 * each parameter the view raises on ClickSignal is passed unchanged to the injected ms_Create
 * signal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Forwards the requests of CCOpeEleScreenSashView to the command signal.
    /// </summary>
    public class CCOpeEleScreenSashMediator : Mediator
    {
        [Inject] public CCOpeEleScreenSashView ccOpeEleScreenSashView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleScreenSashView.Init();
            ccOpeEleScreenSashView.ClickSignal.AddListener(DoClick);
        }

        private void DoClick(BaseParameter parameter)
        {
            // The same BaseParameter instance is dispatched, with no filtering or rewrapping.
            ms_Create.Dispatch(parameter);
        }
    }
}
