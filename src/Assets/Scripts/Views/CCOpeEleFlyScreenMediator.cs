/*
 * Connects CCOpeEleFlyScreenView to the command signal: on registration it initializes the view,
 * then listens to its ClickSignal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Forwards the requests of CCOpeEleFlyScreenView to the command signal.
    /// </summary>
    public class CCOpeEleFlyScreenMediator : Mediator
    {
        [Inject] public CCOpeEleFlyScreenView ccOpeEleFlyScreenView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleFlyScreenView.Init();
            ccOpeEleFlyScreenView.ClickSignal.AddListener(DoClick);
        }

        /// <summary>
        /// Each BaseParameter from the view goes out unchanged on MS_CommandCtr; listeners of that
        /// signal decide what happens.
        /// </summary>
        private void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
