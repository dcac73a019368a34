/*
 * Links the double glass-leaf button view to the command layer: after the view's Init wires its
 * button, each parameter the view raises for a frame click is passed as a BaseParameter to
 * MS_CommandCtr.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using Assets.Scripts.Comm;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCOpeEleDoubleGlassLeafMediator : Mediator
    {
        [Inject] public CCOpeEleDoubleGlassLeafView ccOpeEleDoubleGlassLeafView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleDoubleGlassLeafView.Init();
            ccOpeEleDoubleGlassLeafView.ClickSignal.AddListener(DoClick);
        }

        private void DoClick(BaseParameter leafPara)
        {
            ms_Create.Dispatch(leafPara);
        }
    }
}
