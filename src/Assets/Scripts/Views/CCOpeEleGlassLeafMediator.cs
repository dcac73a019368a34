/*
 * Connects CCOpeEleGlassLeafView to the command signal: registration initializes the view, then
 * subscribes to its ClickSignal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Forwards the requests of CCOpeEleGlassLeafView to the command signal.
    /// </summary>
    public class CCOpeEleGlassLeafMediator : Mediator
    {
        [Inject] public CCOpeEleGlassLeafView ccOpeEleGlassLeafView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleGlassLeafView.Init();
            ccOpeEleGlassLeafView.ClickSignal.AddListener(DoClick);
        }

        /// <summary>
        /// Each BaseParameter received is sent unchanged on MS_CommandCtr; listeners of that signal
        /// decide what follows.
        /// </summary>
        private void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
