/*
 * Connects CCOpeEleGlassSashView to the command signal: registration initializes the view, then
 * listens to its ClickSignal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Forwards the requests of CCOpeEleGlassSashView to the command signal.
    /// </summary>
    public class CCOpeEleGlassSashMediator : Mediator
    {
        [Inject] public CCOpeEleGlassSashView ccOpeEleGlassSashView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleGlassSashView.Init();
            ccOpeEleGlassSashView.ClickSignal.AddListener(DoClick);
        }

        /// <summary>
        /// Every BaseParameter from the view goes out unchanged on MS_CommandCtr; listeners of that
        /// signal decide the action.
        /// </summary>
        private void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
