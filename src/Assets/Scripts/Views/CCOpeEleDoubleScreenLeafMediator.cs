/*
 * Forwards each click parameter raised by the double screen-leaf view to MS_CommandCtr as a
 * BaseParameter, after calling the view's Init when the mediator registers.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using Assets.Scripts.Comm;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCOpeEleDoubleScreenLeafMediator : Mediator
    {
        [Inject] public CCOpeEleDoubleScreenLeafView ccOpeEleDoubleScreenLeafView { get; set; }
        [Inject] public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleDoubleScreenLeafView.Init();
            ccOpeEleDoubleScreenLeafView.ClickSignal.AddListener(DoClick);
        }

        private void DoClick(BaseParameter leafPara)
        {
            ms_Create.Dispatch(leafPara);
        }
    }
}
