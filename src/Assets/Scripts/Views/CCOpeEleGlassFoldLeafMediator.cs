/*
 * Connects CCOpeEleGlassFoldLeafView to the command signal: registration initializes the view,
 * then listens to its ClickSignal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Forwards the requests of CCOpeEleGlassFoldLeafView to the command signal.
    /// </summary>
    public class CCOpeEleGlassFoldLeafMediator : Mediator
    {
        [Inject] public CCOpeEleGlassFoldLeafView ccOpeEleGlassFoldLeafView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleGlassFoldLeafView.Init();
            ccOpeEleGlassFoldLeafView.ClickSignal.AddListener(DoClick);
        }

        /// <summary>
        /// Every BaseParameter from the view is passed unchanged to MS_CommandCtr; listeners of
        /// that signal act on it.
        /// </summary>
        private void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
