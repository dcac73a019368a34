/*
 * Connects CCOpeEleView to the command signal: registration initializes the view, then listens to
 * its ClickSignal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Forwards the requests of CCOpeEleView to the command signal.
    /// </summary>
    public class CCOpeEleMediator : Mediator
    {
        [Inject] public CCOpeEleView ccOpeEleView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleView.Init();
            ccOpeEleView.ClickSignal.AddListener(DoClick);
        }

        /// <summary>
        /// Every BaseParameter from the view is dispatched unchanged on MS_CommandCtr for its
        /// listeners.
        /// </summary>
        private void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
