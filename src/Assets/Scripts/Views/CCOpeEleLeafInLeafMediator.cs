/*
 * Connects CCOpeEleLeafInLeafView to the command signal: registration initializes the view, then
 * listens to its ClickSignal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Forwards the requests of CCOpeEleLeafInLeafView to the command signal.
    /// </summary>
    public class CCOpeEleLeafInLeafMediator : Mediator
    {
        [Inject] public CCOpeEleLeafInLeafView ccOpeEleLeafInLeafView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleLeafInLeafView.Init();
            ccOpeEleLeafInLeafView.ClickSignal.AddListener(DoClick);
        }

        /// <summary>
        /// Each received BaseParameter is passed unchanged to MS_CommandCtr; listeners of that
        /// signal decide what happens.
        /// </summary>
        private void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
