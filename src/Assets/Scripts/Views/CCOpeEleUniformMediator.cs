/*
 * Connects the uniform bar tool to the command pipeline. Init arms the view's button, and every
 * BarParameter the view raises is passed unchanged to ms_Create.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Forwards the requests of CCOpeEleUniformView to the command signal.
    /// </summary>
    public class CCOpeEleUniformMediator : Mediator
    {
        [Inject] public CCOpeEleUniformView ccOpeEleUniformView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleUniformView.Init();
            ccOpeEleUniformView.ClickSignal.AddListener(DoClick);
        }

        private void DoClick(BaseParameter parameter)
        {
            // Called Count minus one times per release, once for each bar the view places.
            ms_Create.Dispatch(parameter);
        }
    }
}
