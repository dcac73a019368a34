/*
 * Links the bar-creation button view to the command layer: once the view's Init has run, each
 * BarParameter the view signals for a frame click goes unchanged to MS_CommandCtr.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCOpeEleBarMediator : Mediator
    {
        [Inject] public CCOpeEleBarView ccOpeEleBarView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleBarView.Init();
            ccOpeEleBarView.ClickSignal.AddListener(DoClick);
        }

        private void DoClick(BarParameter paramterObj)
        {
            ms_Create.Dispatch(paramterObj);
        }
    }
}
