/*
 * Connects CCOpeEleGlassView to the command signal: registration initializes the view, then
 * listens to its ClickSignal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Forwards the requests of CCOpeEleGlassView to the command signal.
    /// </summary>
    public class CCOpeEleGlassMediator : Mediator
    {
        [Inject] public CCOpeEleGlassView ccOpeEleGlassView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleGlassView.Init();
            ccOpeEleGlassView.ClickSignal.AddListener(DoClick);
        }

        /// <summary>
        /// Each received BaseParameter is dispatched unchanged on MS_CommandCtr, whose listeners
        /// decide the action.
        /// </summary>
        private void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
