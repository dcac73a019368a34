/*
 * Routes the screen leaf tool's requests into the command pipeline: once the mediator registers,
 * each parameter the view raises on ClickSignal is passed unchanged to the injected ms_Create
 * signal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Forwards the requests of CCOpeEleScreenLeafView to the command signal.
    /// </summary>
    public class CCOpeEleScreenLeafMediator : Mediator
    {
        [Inject] public CCOpeEleScreenLeafView ccOpeEleScreenLeafView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleScreenLeafView.Init();
            ccOpeEleScreenLeafView.ClickSignal.AddListener(DoClick);
        }

        private void DoClick(BaseParameter parameter)
        {
            // The same BaseParameter instance is dispatched, with no filtering or rewrapping.
            ms_Create.Dispatch(parameter);
        }
    }
}
