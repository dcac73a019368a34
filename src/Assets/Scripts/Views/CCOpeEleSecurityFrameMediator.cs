/*
 * Routes the security frame tool's requests into the command pipeline: once the mediator
 * registers, each parameter the view raises on ClickSignal is passed unchanged to the injected
 * ms_Create signal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Forwards the requests of CCOpeEleSecurityFrameView to the command signal.
    /// </summary>
    public class CCOpeEleSecurityFrameMediator : Mediator
    {
        [Inject] public CCOpeEleSecurityFrameView ccOpeEleSecurityFrameView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleSecurityFrameView.Init();
            ccOpeEleSecurityFrameView.ClickSignal.AddListener(DoClick);
        }

        private void DoClick(BaseParameter parameter)
        {
            // The same BaseParameter instance is dispatched, with no filtering or rewrapping.
            ms_Create.Dispatch(parameter);
        }
    }
}
