/*
 * Connects the uniform glass tool to the command pipeline. The view's Init makes its button set
 * VirtualCCHelper.CmdType, and each GlassParameter the view raises is passed on to ms_Create.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Forwards the requests of CCOpeEleUniformGlassView to the command signal.
    /// </summary>
    public class CCOpeEleUniformGlassMediator : Mediator
    {
        [Inject] public CCOpeEleUniformGlassView ccOpeEleUniformGlassView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleUniformGlassView.Init();
            ccOpeEleUniformGlassView.ClickSignal.AddListener(DoClick);
        }

        private void DoClick(BaseParameter parameter)
        {
            // The view raises one parameter per filled cell, so a single release in a frame can
            // lead to several dispatches here.
            ms_Create.Dispatch(parameter);
        }
    }
}
