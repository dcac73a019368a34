/*
 * Connects CCOpeEleFrameView to the command signal: registration initializes the view, then
 * listens to its ClickSignal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Forwards the requests of CCOpeEleFrameView to the command signal.
    /// </summary>
    public class CCOpeEleFrameMediator : Mediator
    {
        [Inject] public CCOpeEleFrameView ccOpeEleFrameView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleFrameView.Init();
            ccOpeEleFrameView.ClickSignal.AddListener(DoClick);
        }

        /// <summary>
        /// Each received BaseParameter is dispatched unchanged on MS_CommandCtr; its listeners
        /// decide the action.
        /// </summary>
        private void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
